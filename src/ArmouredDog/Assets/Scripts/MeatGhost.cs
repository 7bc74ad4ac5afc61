using UnityEngine;

/// <summary>
///     Meat Ghost enemy that follows the Player at all times, with a health bar.
///     An explosion particle is instantiated when the meat ghost dies, once the update function
///     prompts the meat ghost to destroy
/// </summary>
public class MeatGhost : MonoBehaviour
{
    private AudioSource eSounds;                        //Sounds for the enemy
    private GameManager gameManager;                    //Referencing the game manager script
    private Rigidbody enemyRb;                          //Accessing the rigidbody component
    private GameObject player;                          //Accessing the object player
    private GameObject cam;                             //Accessing the camera object
    private PlayerController playerMana;                //Accessing the player controller script
    private readonly int givenMana = 10 ;               //Base value for mana
    private readonly int maxHealth = 100;               //Max health for the enemy
    private readonly float speed = 5f;                  //Speed for the enemy movement
    private readonly int scoreValue = 10;               //Score value for this enemy
    private int currentHealth;                          //Debugging value

    [SerializeField]
    private HealthBar healthBar;                        //Accessing the healthbar slider animation
    [SerializeField]
    private ParticleSystem explosionParticle;           //The explosion when the enemy dies
    [SerializeField]
    private AudioClip takeDamage;                       //Sound effect for taking damage

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();          //Finding the game object  
        playerMana = GameObject.Find("Player").GetComponent<PlayerController>();           //Getting the component from the game objects 
        eSounds = GetComponent<AudioSource>();                                              //Getting the component from the game objects

        enemyRb = GetComponent<Rigidbody>();                                                //Getting the component from the game objects
        player = GameObject.Find("Player");                                                 //Getting the game object
        cam = GameObject.Find("Main Camera");                                               //Getting the camera
        healthBar.SetMaxHealth(maxHealth);                                                  //Setting the max health, out of the range of function
        currentHealth = maxHealth;                                                          //Setting the current health

        transform.position = RandomSpawnPos();                                              //Random spawn for the random enemies

    }
    private void LateUpdate()
    {
        healthBar.transform.LookAt(healthBar.transform.position - cam.transform.forward);   //Health bar sticky with the camera. Healthbar is canvas UI

    }
    void FixedUpdate()                                                                      //Fixed update for game physics
    {
        //Makes the enemy follow the player around the ground
        enemyRb.AddForce((player.transform.position - transform.position).normalized * speed * Time.deltaTime, ForceMode.Impulse);
        transform.LookAt(player.transform.position);                                        //Enemy looks at player
        healthBar.transform.position = transform.position + new Vector3(0, 3, 0);           //Healthbar offset from height of character so the health bar appears above the character no matter where the character goes
        healthBar.transform.Rotate(0, 0, 0);
        if (currentHealth <= 0)                                                             //When health gets depleted to 0
        {
            gameManager.ScoreUpdate(scoreValue);                                            //Score is added to game manager

            // Instantiate  the explosion particle above the enemy when it hits zero
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
            Destroy(gameObject);        //Destroys the enemy
        }

    }
    void OnCollisionEnter(Collision collision)                  //When game objects collide
    {
        if (collision.gameObject.CompareTag("Dog_bullet"))      //Dog bullet = normal bullet of the character
        {
            eSounds.PlayOneShot(takeDamage, 1f);                //Enemy took damage
            currentHealth -= 20;                                //Deducted health based on certain damage value
            healthBar.SetHealth(currentHealth);                 //Updates the health bar based on the damage necessary
            playerMana.ManaFiller(givenMana);                   //Give mana to the player every enemy that is hit by this normal projectile regardless of their health left
            Destroy(collision.gameObject);                      

        }
        if (collision.gameObject.CompareTag("Ultimate"))        //Ultimate bullet projectile
        {
            eSounds.PlayOneShot(takeDamage, 1f);                //Enemy took damage
            currentHealth -= 150;                               //Deducted health based on the ultimate damage value
            healthBar.SetHealth(currentHealth);                 //Update health bar health display
        }
    }
                                                                //Randomize spawn regardless of the gameObject this is attached too. Using a value, y is very lowered to not make the enemy float on top of the 
                                                                //surface of the plane too much. 
    private Vector3 RandomSpawnPos()                            
    {                                                           
        return new Vector3(Random.Range(-29, 29), 1.1f, Random.Range(-29, 29));
    }



}
