/*
 * Runs the player hero: walking, jumping, shooting and reloading the level on death. Each frame
 * Update advances a shot timer and calls ShootOrMove. While the left mouse button is held, the
 * Shoot animation plays and a projectile spawns whenever at least 0.2 s have passed since the last
 * one, and walking and jumping are skipped. Otherwise PlayerMovement reads the keys. Collisions
 * set the grounded, jump and death flags that PlayerMovement reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainCharacter : MonoBehaviour
{

    [SerializeField]
    private float velocityMovement = 5f;

    [SerializeField]
    private float jumpForce = 2f;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Transform spawnPoint;

    [SerializeField]
    private float velocityFire = 4f;

    /// <summary>
    /// Counts seconds since the last shot. Starting at 1, which is over the 0.2 threshold, lets the
    /// first click fire at once.
    /// </summary>
    [SerializeField]
    private float cooldownFire = 1f;

    [SerializeField]
    private GameObject fire;

    /// <summary>
    /// Set true only by touching a "Floor" collider and cleared by any jump or any other contact,
    /// so the hero gets one jump per floor contact.
    /// </summary>
    private bool checkjump = false;

    private bool checkdeath = false;
    
    private bool checkshoot = false;

    private bool checkanim = false;

    /// <summary>
    /// Every collision sets this to true and nothing shown sets it back, so A and D do nothing
    /// until the first collision.
    /// </summary>
    private bool checkfloor = false;

    [SerializeField]
    private SpriteRenderer mySpriteRenderer;

    private GameObject player;

    private Vector2 Playerpos;

    private Vector2 SpawnPointPos;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Onarun");
    }   
    // Update is called once per frame
    void Update()
    {
        // This timer grows even while not firing; only Fire resets it to 0.
        cooldownFire += Time.deltaTime;
        ShootOrMove();
        
        // These positions are sampled after ShootOrMove, so Fire compares values from the previous
        // frame.
        Playerpos = player.transform.position;

        SpawnPointPos = spawnPoint.transform.position;
    }
 
     // Method for movement of the player with jump and death
     private void PlayerMovement()
     {
         if (checkdeath == true)
         {
             // The return skips movement and jump input for this frame.
             SceneManager.LoadScene("Level1");
             checkdeath = false;
            return;
         }
 
         // When A and D are both held, A wins. Both directions require checkfloor.
         if (Input.GetKey(KeyCode.A) && checkfloor == true)
         {
             transform.position = transform.position + new Vector3(-velocityMovement,0,0)
             * Time.deltaTime;
             animator.SetBool("Movement", true);
             transform.localRotation = Quaternion.Euler(0, 180, 0);
         }
         else
         {
             if (Input.GetKey(KeyCode.D) && checkfloor == true)
             {
                 transform.position = transform.position + new Vector3(velocityMovement,0,0)
                 * Time.deltaTime;             
                 animator.SetBool("Movement", true);
                 transform.localRotation = Quaternion.Euler(0, 0, 0);
             }
             else
             {
                 animator.SetBool("Movement", false);  
             }    
         }
 
             // The three jump cases are told apart by the keys held. Space alone sets velocity (0,
             // jumpForce), with A it sets (-4, jumpForce) and with D (4, jumpForce). This replaces
             // the current velocity, and clearing checkjump stops a held Space from jumping again.
             if (Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D) && checkjump != false)
             {
                
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, jumpForce);
                    
                animator.SetBool("Jump", true);

                checkjump = false;

                return;

             }
             else
             {
                if (Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.A) && checkjump != false)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-4, jumpForce);
                    
                    animator.SetBool("Jump", true);

                    checkjump = false;

                    return;
                }
                else
                {
                    if (Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.D) && checkjump != false)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(4, jumpForce);
                    
                        animator.SetBool("Jump", true);

                        checkjump = false;

                        return;
                    }
                    else
                    {
                       // Reached on every frame without a takeoff, so Jump is true only on the
                       // takeoff frame.
                       animator.SetBool("Jump", false);    
                    }
                }  
             
             } 
    }

    // Method to play shoot animation
    private void Shoot()
    {
        if (checkanim == true)
        {
            animator.SetBool("Shoot", true);
        }
        if (checkanim == false)
        {
            animator.SetBool("Shoot", false);
        }
    }

    // Method to check for left mouse click
    private void checkShoot()
    {
        // GetMouseButton is true on every held frame, so holding the button fires a shot roughly
        // every 0.2 s.
        if (Input.GetMouseButton(0))
        {
            checkshoot = true;
            checkanim = true;

            if (cooldownFire >= 0.2f)
            {
                Fire();
            }
        }
        // Only the release frame clears checkanim, which is what lets ShootOrMove call
        // PlayerMovement again.
        if (Input.GetMouseButtonUp(0))
        {
            checkanim = false;
        }     
    }


    
    // Handles shooting, and movement while not shooting
    private void ShootOrMove()
    {
        checkShoot();     
        // checkshoot is never cleared, so after the first press this branch runs every frame. The
        // second checkShoot cannot fire, because cooldownFire is now either 0 or still under 0.2.
        if (checkshoot == true)
        {
            Shoot();
            checkShoot();
        }
        
        // While the fire button is held the hero neither moves nor jumps.
        if (!checkanim)
        {
            PlayerMovement();
        }
    }
    
    // Method for shooting
    private void Fire()
    {
        // A spawn point left of the hero sends the shot left at velocityFire, otherwise right.
        if (SpawnPointPos.x < Playerpos.x)
        {
            mySpriteRenderer.flipX = false;
            var instantiateObj = Instantiate(fire, spawnPoint.position, Quaternion.identity);

            instantiateObj.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocityFire,0);
            
            cooldownFire = 0;
        }
        else
        {
            mySpriteRenderer.flipX = false;
            var instantiateObj = Instantiate(fire, spawnPoint.position, Quaternion.identity);

            instantiateObj.GetComponent<Rigidbody2D>().velocity = new Vector2(velocityFire,0);
            
            cooldownFire = 0;
        }
    }


    // Check collision against floor and death objects
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // A non-Floor contact still sets checkfloor but removes a pending jump.
        if (collision.gameObject.tag == "Floor")
        {
            checkjump = true;
            checkfloor = true;
        }
        else
        {
            checkjump = false;
            checkfloor = true;
        }   
        
        // A Death contact also passes through the else branch above. The reload waits for the next
        // PlayerMovement call, which is skipped while the fire button is held.
        if (collision.gameObject.tag == "Death")
        {
            checkdeath = true;
            
        }
    }
}
