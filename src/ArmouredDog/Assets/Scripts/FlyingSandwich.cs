using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Update Log:
/// Made the enemy spin around the play then charge in the direction the player is standing
/// Changed Rb type from virtual to impulse due to recommendation. Worked perfect for direction
/// 
/// Created the script to instantiate the explosion particle and destroy enemy when health = 0
/// increased speed of charging to 100
/// </summary>
public class FlyingSandwich : MonoBehaviour
{
    [SerializeField]
    private readonly float speed = 10f;
    //Rotation speed and circle drag value went through many iterations to reach a value that could be said is good
    //It would not properly go in the direction the player was at before this.
    private readonly float rotationSpeed = 50f;         //Increases the rotation speed to a higher number
    private readonly float increaseRotation = 2f;       //Rotates the enemy around the player
    /// <summary>
    /// Seconds spent circling before each charge; ChargeTime sets count back to this after its
    /// one-second wait.
    /// </summary>
    private readonly float timer = 4f;                  //Cooldown for charge speed
    private readonly int maxHealth = 150;               //Max health for this enemy
    private readonly int givenMana = 20;                //Base mana amount for the enemy when destroyed
    private readonly int scoreValue = 20;               //Value of the score for the enemy.

    private AudioSource eSounds;                    //Enemies sound
    private GameManager gameManager;                //Accessing the game manager script
    private PlayerController playerMana;            //Accessing to the player controller script
    private Rigidbody enemyRb;                      //Accessing rigid body component
    private GameObject player;                      //Contains the player
    private GameObject cam;
    private float normalRotation;                   //Neutral rotation value
    private float count;                            //Charge timer
    private int currentHealth;                      //Debugging value
    private bool charging;                          //True while a charge is under way


    [SerializeField]
    private HealthBar healthBar;                    //Accessing the display slider
    [SerializeField]
    private ParticleSystem explosionParticle;
    [SerializeField]
    private AudioClip takeDamage;                   //Enemies taking damage sound
    private void Start()
    {
        // Needs scene objects named exactly "Game Manager", "Player" and "Main Camera";
        // GameObject.Find returns null otherwise and the GetComponent call then throws.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();          //Finds the game object
        playerMana = GameObject.Find("Player").GetComponent<PlayerController>();            //Gets the player
        eSounds = GetComponent<AudioSource>();                                              //Gets the component

        enemyRb = GetComponent<Rigidbody>();                                                //Gets the component
        player = GameObject.Find("Player");                                                 //Finds the player
        cam = GameObject.Find("Main Camera");                                               //Finds the camera
        healthBar.SetMaxHealth(maxHealth);                                                  //Sets the max health
        currentHealth = maxHealth;                                                          //Sets the current maxHealth

        count = timer;                                                                      //Countdown with the timer
        // Starts circling at the base rate of 50 * 2 = 100 degrees per second.
        normalRotation = increaseRotation;
        // GameManager instantiates enemies without a position, so the spawn point is chosen here.
        transform.position = RandomSpawnPos();                                              //Randomized spawn

    }
    private void LateUpdate()
    {
        // Facing along the camera's forward keeps the bar parallel to the screen; LateUpdate runs
        // after this frame's rotation has been applied.
        healthBar.transform.LookAt(healthBar.transform.position + cam.transform.forward);               
    }

    void FixedUpdate()
    {
        // count is shared with ChargeTime and keeps falling below zero during the charge's
        // one-second wait.
        count -= 1 * Time.deltaTime;                                                        //reduces countdown until zero
        if (count > 0)                                                                      //if not zero
        {
            Circling();                                                                     //Rotate around the player
        }
        else if (count <= 0 && !charging)                                                   //other wise, once a charge
        {
            charging = true;
            StartCoroutine(ChargeTime());                                                   //Do the charge on the player
            normalRotation = increaseRotation;
        }
        // Health can go below zero, e.g. 150 - 8 * 20 = -10 on the eighth bullet, so the test is
        // <= 0.
        if (currentHealth <= 0)                                                             //only if the enemies health is zero
        {
            gameManager.ScoreUpdate(scoreValue);                                            //Adds the score value of this enemy

            // Instantiate  the explosion particle above the enemy when it hits zero
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
            Destroy(gameObject);        //Destroys after all that happens
        }
    }
    /// <summary>
    /// The loop body runs once, because count is reset to timer before the while is tested again.
    /// Each charge is one impulse followed by a return to circling.
    /// </summary>
    IEnumerator ChargeTime()                                                                //Charge function to take in the time decrement
    {
        while (count <= 0)                                                                  //Only if count is under or equal to 0
        {
            // The impulse is speed * 10 * deltaTime, e.g. 10 * 10 * 0.02 = 2 with a 0.02 s physics
            // step. The direction is taken at this moment and is not updated during the charge.
            enemyRb.AddForce((player.transform.position - transform.position).normalized * speed * 10 * Time.deltaTime, ForceMode.Impulse);    //Makes the enemy go towards the player

            transform.Rotate(Vector3.up * rotationSpeed * normalRotation * Time.deltaTime);                                                     //Rotates slowly instead of faster
            yield return new WaitForSeconds(1);                                             //Runs every second
            count = timer;

        }
        charging = false;

    }
    void OnCollisionEnter(Collision collision)                  //Collisions
    {
        if (collision.gameObject.CompareTag("Dog_bullet"))      //Dog bullet = the normal attack the dog does
        {
            eSounds.PlayOneShot(takeDamage, 1f);                //Enemy grunts
            // 150 health takes eight bullets. Each hit gives 20 mana, so three hits pay for one
            // 50-mana ultimate.
            currentHealth -= 20;                                //Takes off some health                                                                     // Every time the health loses, the defined rate of 20 damage will be deducted
            healthBar.SetHealth(currentHealth);                 //Updates the health
            playerMana.ManaFiller(givenMana);                   //Gives mana to the player
            Destroy(collision.gameObject);

        }
        if (collision.gameObject.CompareTag("Ultimate"))        //Ultimate projectile 
        {
            eSounds.PlayOneShot(takeDamage, 1f);                // Enemies grunting
            // 150 equals maxHealth, so one ultimate kills from full health.
            currentHealth -= 150;                               //Deducts the health
            healthBar.SetHealth(currentHealth);                 // Updates the health
        }
    }

    private Vector3 RandomSpawnPos()                                            //Randomly drops a floating sandwich enemy on the plane
    {
        // The int overload excludes the upper bound, so x and z fall in -29..28.
        return new Vector3(Random.Range(-29, 29), 0.4f, Random.Range(-29, 29));
    }
    private void Circling()
    {
        //Update the rotation speed to make it slower otherwise it will not go in the direction the player was
        normalRotation += increaseRotation * Time.deltaTime;
        transform.Rotate(Vector3.up * rotationSpeed * normalRotation * Time.deltaTime);
    }

}
