using UnityEngine;

public class SecretObject : MonoBehaviour

{
    
    private bool checkobject = false;

    /// <summary>
    /// Static, so the value stays across scene reloads: once picked up, the item counts until the
    /// application restarts.
    /// </summary>
    public static int wincondition = 1;

    // If player clicks specific button on the object, the object desappears
    private void Update()
    {
        if (checkobject == true)
        {
            // Held key while the flag is set; leaving the trigger does not clear it.
            if (Input.GetKey(KeyCode.E))
            {
                Destroy(gameObject);

                wincondition = 0;
            }
        }
    }


    
    // if player collides with the object thencheckobject is then true;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            checkobject = true;
        }
    }
}
