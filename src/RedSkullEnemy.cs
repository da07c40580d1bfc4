/*
 * Stationary enemy that fires left-moving projectiles from two spawn points while the hero is in
 * range. In range, fireCooldown runs a 3.5 s cycle: shooting during the first second, then idle
 * until timecount resets it. During the shooting second, the first spawn point fires every 0.5 s
 * and the second fires only on frames where the first fires and at least 1.5 s have passed since
 * it last fired. A player bullet removes both objects.
 */
using UnityEngine;

public class RedSkullEnemy : MonoBehaviour
{

    [SerializeField]
    private float velocityFire = 4f;

    [SerializeField]
    private float cooldownFire = 3f;
    [SerializeField]
    private float cooldownShotOut = 2f;
    [SerializeField]
    private Transform spawnPoint;
    [SerializeField]
    private Transform spawnPointtwo;
    [SerializeField]
    private GameObject fire;

    [SerializeField]
    private float fireCooldown = 0;
    
    /// <summary>
    /// Compared with a squared distance, so 8 means a range of about 2.83 units.
    /// </summary>
    [SerializeField]
    private float shootDistanceSqr = 8f;

    private bool checkdeath = false;

    public Animator animator;

    public bool visiondetec = false;

    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Onarun");
    }

    // Update is called once per frame
    void Update()
    {
        EnemyShoot();  
    }

    // Checking the distance between player and object
    private bool CheckForVisibility()
    {
        var distanceBetween = player.transform.position - transform.position;

        return distanceBetween.sqrMagnitude < shootDistanceSqr;
    }



    // Detecting player, shooting in bursts with a pause in between
    private void EnemyShoot()
    {
        visiondetec = CheckForVisibility();

        if (visiondetec == true)
        {
            // Only advances in range, so leaving range pauses the cycle where it stopped.
            fireCooldown += Time.deltaTime;

            // Trace: 0 to 1 s shoots, 1 to 3.5 s waits with the animation off, and at 3.5
            // timecount restarts the cycle.
            if (fireCooldown < 1)
            {
                 Shoot();
            }
            else
            {
                animator.SetBool("PlayerPresence", false);
                timecount();
            }
        }
        else
        {
            animator.SetBool("PlayerPresence", false);
        }

    }



    // Method for shooting
    private void Fire()
    {
        var instantiateObj = Instantiate(fire, spawnPoint.position, Quaternion.identity);

        // Both spawn points shoot toward negative x wherever the hero stands.
        instantiateObj.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocityFire,0);

        cooldownFire = 0;
    
    }
    
    private void Firetwo()
    {
        var instantiateObj = Instantiate(fire, spawnPointtwo.position, Quaternion.identity);

        instantiateObj.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocityFire,0);                     

        cooldownShotOut = 0;
    }

    private void Shoot()
    {  
            cooldownFire += Time.deltaTime;
            cooldownShotOut += Time.deltaTime;
            // Firetwo is only checked on a frame where Fire runs. The serialized starts of 3 and 2
            // make both fire on the first frame.
            if(cooldownFire >= 0.5f)
            {

                animator.SetBool("PlayerPresence", true);
                Fire();

                if (cooldownShotOut >= 1.5f)
                {
                    Firetwo();
                }
            }
    }



    // Time counting method until cooldown reaches specific point
    private void timecount()
    {
        if (fireCooldown >= 3.5f)
        {
            fireCooldown = 0;
            // Primes the next burst. Its first frame fires the primary shot at once, and the next
            // primary shot about 0.5 s later finds cooldownShotOut near 1.5 and fires the second
            // spawn point too.
            cooldownFire= 0.5f;
            cooldownShotOut = 1;
        }
    }


    // Checking collision, if colides with a player bullet then destroys the objects
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PlBullet")
        {
            checkdeath = true;
            Destroy(gameObject);
            Destroy(collision.gameObject);
            checkdeath = false;
        }
    }
}
