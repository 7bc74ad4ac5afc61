using UnityEngine;

/// <summary>
/// Update Log:
/// Created the Jumping fist enemy with the updated health bar, explosion particle for death, and enemy movement using applied 
/// forces. The jumping in conjuction with lookat transform to see the player makes the enemy attack.
/// 
/// Update Log: Added in determination if it hits world space
/// </summary>
public class JumpingFish : MonoBehaviour
{
    /// <summary>
    /// Scaled by deltaTime on each jump, e.g. 350 * 0.02 = 7 impulse with a 0.02 s physics step.
    /// </summary>
    private readonly float speed = 350;                                      //Enemy movement
    private readonly float jumpForce = 8;                                   //Upward force of the jump
    private readonly int maxHealth = 120;                                   //The max health of the enemy
    private readonly int givenMana = 15;                                    //Base value used for the jumping fish mana given to player
    private readonly int scoreValue = 15;                                   //Score value for the enemy
    private AudioSource eSounds;                                            //Enemy sounds for taking damage and jumping
    private GameManager gameManager;                                        //Gets the score from the game manager
    private PlayerController playerMana;                                    //Used to get access to the player controller to incrementy current mana
    private Rigidbody enemyRb;                                              //Gets the rigid body of the enemy
    private GameObject player;                                              //Access to the player so that the enemy can follow
    private GameObject cam;                                                 //Access to the camera so that the health bar will display nicely when not following the camera
    private int currentHealth;                                              //Debugging
    /// <summary>
    /// Set true only by a Ground collision here and cleared as soon as a jump is made.
    /// </summary>
    public bool isOnGround;                                                 //Checks if this enemy is on the ground to determine jump style

    [SerializeField]
    private ParticleSystem explosionParticle;                               //The explosion when the enemy dies                            
    [SerializeField]
    private HealthBar healthbar;                                            //The enemy health bar
    [SerializeField]
    private AudioClip takeDamage;                                           //The sound of the enemy taking damage
    [SerializeField]
    private AudioClip jumping;                                              //The sound of the enemy jumping

    // Start is called before the first frame update
    void Start()
    {
        // Needs objects named exactly "Game Manager", "Player" and "Main Camera"; GameObject.Find
        // returns null otherwise and GetComponent then throws.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();          //Gets the game object from the hierarchy
        playerMana = GameObject.Find("Player").GetComponent<PlayerController>();            //Gets the player controller script from the hierarchy
        eSounds = GetComponent<AudioSource>();                                              //Gets the component of the enemy
        enemyRb = GetComponent<Rigidbody>();                                                //Gets the component rigid body
        player = GameObject.Find("Player");                                                 //Gets the player
        cam = GameObject.Find("Main Camera");                                               //Gets the camera
        healthbar.SetMaxHealth(maxHealth);                                                  //Sets the max health
        currentHealth = maxHealth;                                                          //Puts the current health to max health
        // The spawner gives no position, so the fish is placed here, starting at a height of 2.
        transform.position = RandomSpawnPos();
    }
    private void LateUpdate()
    {
        // Runs after this step's LookAt turned the body, so the bar still faces along the camera.
        healthbar.transform.LookAt(healthbar.transform.position + cam.transform.forward);   //The health bar will display through none-moving camera. Moving will lead to no display
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        // Turns the whole body toward the player's position on every physics step, pitch included.
        transform.LookAt(player.transform.position);                                        //The enemy will always look at the player and move towards the player
        // One jump per landing: the flag is cleared at once and only a new Ground contact sets it
        // again.
        if (isOnGround)                                                                     //If the enemy is touching the ground at all
        {
            eSounds.PlayOneShot(jumping, 1f);      //plays the jumping sound on landing while jumping
            // The full vector to the player is normalized, so any height difference shares the
            // push.
            enemyRb.AddForce((player.transform.position - transform.position).normalized * speed * Time.deltaTime, ForceMode.Impulse);   //Add force towards the direction of the player
            enemyRb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);                                                                  //Makes the enemy jump
            isOnGround = false;                                                                                                           //Is on ground gets toggled when touching the ground
        }
        // 120 / 20 = 6 bullets. One ultimate at 150 kills from full health.
        if (currentHealth <= 0)                                                             //From by the gun health gets deducted 20. In terms of hits that can be:6
        {
            gameManager.ScoreUpdate(scoreValue);                                            //Updates the score

            // Instantiate  the explosion particle above the enemy when it hits zero
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
            Destroy(gameObject);        //Destroys after all that happens
        }

    }
    void OnCollisionEnter(Collision collision)
    {
        // OnCollisionEnter fires only when contact begins, so staying in contact with the ground
        // does not allow another jump.
        if (collision.gameObject.CompareTag("Ground"))      //If hits world space
        {
            isOnGround = true;                              //Is on ground is toggled to true, enabling the enemy's jump
        }
        if (collision.gameObject.CompareTag("Dog_bullet"))       //If hit by the projectiles and the enemy has to lose health
        {
            eSounds.PlayOneShot(takeDamage, 1f);    //Oneshot, one time instantiation. The jumping fish newly adopted to grunt like the others once they are hit by projectile to indicate that damage has been taken
            currentHealth -= 20;                    //Calculations to deduct health by 20
            healthbar.SetHealth(currentHealth);     //Updates health bar
            // 15 mana per hit, so four hits are needed for a 50-mana ultimate.
            playerMana.ManaFiller(givenMana);       //Gives the player mana
            Destroy(collision.gameObject);          //the bullet is destroyed on hit
        }
        if (collision.gameObject.CompareTag("Ultimate"))        //Ultimate projectile
        {        
            eSounds.PlayOneShot(takeDamage, 1f);    //Oneshot, one time instantiation. The jumping fish grunts when hit by the ult as well
            currentHealth -= 150;                   //Deducted from the current health
            healthbar.SetHealth(currentHealth);     //Updates the health bar
        }
    }
    private Vector3 RandomSpawnPos()
    {                                               //Randomizes spawns the gameObject anywhere on the map
        // The int overload excludes the max, so x and z fall in -29..28.
        return new Vector3(Random.Range(-29, 29), 2, Random.Range(-29, 29));
    }
}
