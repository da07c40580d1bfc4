/*
 * Enemy that patrols while the hero is out of range and turns to shoot when the hero is in range.
 * Update samples the hero, own and spawn-point positions, then Logic picks a branch. In range, it
 * faces the hero and fires every 0.5 s in the hero's direction. Out of range, walkcooldown drives
 * a two-second patrol: left during the first second, right during the second. A player bullet sets
 * the Death animation and removes the enemy after 0.3 s.
 */
using UnityEngine;

public class ShooterEnemy : MonoBehaviour
{

    [SerializeField]
    private float velocityFire = 4f;

    /// <summary>
    /// Defaults to 0, so the first shot comes about 0.5 s after the hero enters range.
    /// </summary>
    [SerializeField]
    private float cooldownFire;

    [SerializeField]
    private Transform spawnPoint;

    [SerializeField]
    private GameObject fire;
    
    /// <summary>
    /// Squared distance, so 8 is a radius of about 2.83 units.
    /// </summary>
    [SerializeField]
    private float shootDistanceSqr = 8f;

    [SerializeField]
    private float speed = 5f;


    private bool checkdeath = false;

    private bool checkfloor = false;

    public Animator animator;

    public bool visiondetec = false;

    private GameObject player;

    [SerializeField]
    private SpriteRenderer mySpriteRenderer;

    private GameObject enemy;


    private Vector2 Playerpos;

    private Vector2 Enemypos;

    private Vector2 SpawnPointPos;

    /// <summary>
    /// Grows on every frame in Update, but only the out-of-range branch resets it through
    /// timecount.
    /// </summary>
    [SerializeField]
    private float walkcooldown;


    // Start is called before the first frame update
    void Start()
    {
        
        player = GameObject.Find("Onarun");
        // This is the enemy's own GameObject, so Enemypos is its own position.
        enemy = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        walkcooldown += Time.deltaTime;

        Playerpos = player.transform.position;

        Enemypos = enemy.transform.position;

        // Sampled before Logic, so Fire uses this frame's positions.
        SpawnPointPos = spawnPoint.transform.position;

        Logic();  
    }


    // Checking distance between player and object
    private bool CheckForVisibility()
    {

        var distanceBetween = player.transform.position - transform.position;

        return distanceBetween.sqrMagnitude < shootDistanceSqr;
    }



    private void Logic()
    {

        visiondetec = CheckForVisibility();

        if (visiondetec == true)
        {
            cooldownFire += Time.deltaTime;

            // if player is on left side, objects faces left, shoots to the left. Same for right.
            if (Playerpos.x > Enemypos.x)
            {
                // Turns 180 degrees when the hero is to the right; Fire separately picks the shot
                // direction.
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                    // Shoot stays true between shots; only the out-of-range branch sets it false.
                    if (cooldownFire >= 0.5f)
                    {
                        animator.SetBool("Shoot", true);
                        Fire();
                    }
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                    if (cooldownFire >= 0.5f)
                    {
                        animator.SetBool("Shoot", true);
                        Fire();
                    }
            }
		}
		else
		{
            animator.SetBool("Shoot", false);

            // Trace: at walkcooldown 0 to 1 it walks left, above 1 it walks right, and at 2 it
            // resets. If the timer passed 2 while the hero was in range, the first patrol frame
            // steps right and then resets.
            if (walkcooldown > 1f)
			{
                transform.position = transform.position + new Vector3(speed, 0, 0)
                * Time.deltaTime;

                transform.localRotation = Quaternion.Euler(0, 180, 0);

                timecount();
            }
            else
            {
                transform.position = transform.position + new Vector3(-speed, 0, 0)
                * Time.deltaTime;

                transform.localRotation = Quaternion.Euler(0, 0, 0);

                timecount();
            }
		}
		  
    }



    // Method of shooting
    private void Fire()
    {
        // A spawn point right of the hero fires left, otherwise right. flipX is set false either
        // way.
        if (SpawnPointPos.x > Playerpos.x)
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

    // if collides with player bullet then dies with specific animation.
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PlBullet")
        {
            checkdeath = true;
            animator.SetBool("Death", true);
            // The enemy stays for 0.3 s after Death is set and can still collide during that time;
            // the bullet is removed at the end of this frame.
            Destroy(gameObject, 0.3f);
            Destroy(collision.gameObject);
            checkdeath = false;
        }
    }






    private void timecount()
    {
        if (walkcooldown >= 2)
        {
            walkcooldown = 0;
        }
    }
}
