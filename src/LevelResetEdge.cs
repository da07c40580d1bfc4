using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelResetEdge : MonoBehaviour
{


    private bool check;
    // Update is called once per frame
    void Update()
    {
        if (check)
        {
            // Reloads every frame while the flag stays set, until the new scene replaces this
            // object.
            SceneManager.LoadScene("Level1");
        }
    }


    // if Player collides with the specific object, scene will reset
    private void OnTriggerEnter2D(Collider2D collision)

    {
        if (collision.gameObject.tag == "Player")
        {
            check = true;
        }
    }

}
