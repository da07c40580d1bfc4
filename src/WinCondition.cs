using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Exit trigger: goes to "Win" if the secret item was taken, otherwise reloads the level.
/// </summary>
public class WinCondition : MonoBehaviour

{

    private bool check;

    private static int getvalue = 1;



    // Update is called once per frame
    void Update()
    {
        // Read every frame, because the item may be taken after this object starts.
        getvalue = SecretObject.wincondition;

        if (check == true)
        {
            if (getvalue == 0)
            {
                // Runs each frame until the load happens; the target scenes must be in the build
                // settings.
                SceneManager.LoadScene("Win");
            }
            else{SceneManager.LoadScene("Level1");}
        }
        else
        {
            check = false;
        }
    }





    // If player collides with spceific object, calls wincondition variable from static class.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            check = true;
        }
    }
}
