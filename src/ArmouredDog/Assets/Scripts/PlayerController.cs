using UnityEngine;
using TMPro;

/// <summary>
/// Update Log:
/// Movement control, shooting control and new powerups
///
/// Update Log: 
/// Added a health bar and mana bar that updates with respect to damage taken and damage dealt both ways
/// in addtion, restricted the player from going further max health/mana bar
/// 
/// Added animations for player movement
/// </summary>
public class PlayerController : MonoBehaviour
{
    private AudioSource playerAudio;                    //Player sound
    private Rigidbody playerRb;                         //Access rigid body for game physcis
    private Animator animator;                          //Accessing the animator
    private readonly float speed = 7;                   //Speed of movement forward/backwards
    private readonly float sprint = 1.5f;               //Speed of sprinting, with key bound to do so
    private float count;                                //Time that is added to a timer
    private readonly float timeLapse = 0.8f;            //Cooldown for the dog ability
    private readonly float jumpForce = 250;             //Jump force multiplier because local = x + force
    private bool running;                               //Toggling to see if the character is running
    /// <summary>
    /// Set in Update and consumed in PlayerMovement, because a key-down can land on a frame with no
    /// physics step.
    /// </summary>
    private bool jumpPressed;                           //Space went down since the last physics step
    /// <summary>
    /// While above zero, movement, shooting and jump input are all skipped.
    /// </summary>
    private float knockBackCounter;                     //Processing the counter that happens every time floating enemies damage the player


    private readonly float knockBackForce = 250;        //How much back one moves from damage            
    private readonly float knockBackTime = 0.15f;       //How long the user is pushed back
    [SerializeField]
    private AudioClip hurtSound;                        //Player's sounds when they take damage
    [SerializeField]
    private AudioClip dogSound;                         //Player's sounds when they use normal ability
    [SerializeField]
    private GameObject dogPrefab;                       //Access to the game object
    [SerializeField]
    private GameObject dogSpawner;                      //The point for which the projectile comes from

    [SerializeField]
    private GameObject ultPrefab;
    [SerializeField]
    private GameObject ultSpawner;

    [SerializeField]
    private int maxHealth = 100;
    [SerializeField]
    private int maxMana = 100;

    //The display for the health and mana bars.
    //The slider analogging itself with the current health
    [SerializeField]
    private HealthBar healthBar;
    [SerializeField]
    private ManaBar mana;



    [SerializeField]
    private bool isOnGround;                        //Debugging values
    [SerializeField]
    private bool isWalking;
    [SerializeField]
    private int currentHealth;
    [SerializeField]
    private int currentMana;
    public bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        playerAudio = GetComponent<AudioSource>();
        playerRb = GetComponent<Rigidbody>();                   //Access the component
        animator = GetComponent<Animator>();                    //Access the component

        healthBar.SetMaxHealth(maxHealth);                       // Defining the max health and maxHealth determines the width of the health bar of slider
        mana.SetMaxMana(maxMana);                                //Defining the max mana and maxMana determines the width of the mana bar of slider
        // currentMana is not reset here, so the bar starts from its serialized value.
        mana.SetMana(currentMana);

        // The first dog shot is available only after 0.8 s.
        count = timeLapse;                                       //The properties of the dog ability
        currentHealth = maxHealth;                               //Accessing 
    }
    void FixedUpdate()                                           //Checks for health for animation
    {
        // isDead is recomputed from currentHealth on every step, so health raised above zero
        // clears it again.
        if(currentHealth <= 0)                                             //Failure state readable
        {
            isDead = true;
            animator.SetBool("Death_b", true);
        }
        else
        {
            isDead = false;
            if (knockBackCounter <= 0)
            {
                PlayerMovement();
            }
            else
            {
                // Counts down in physics time: 0.15 s is about 8 steps at 0.02 s.
                knockBackCounter -= 1 * Time.deltaTime;
            }
        }
         
    }

    void Update()                                                //Key-downs last one frame, so shooting and jumping are read every frame
    {
        // While paused no FixedUpdate runs to consume a latched jump, so input is not read then.
        if (currentHealth > 0 && knockBackCounter <= 0 && Time.timeScale > 0)     //Alive, not knocked back, not paused
        {
            Shooting();
            // ORed so that a press survives several frames until the next physics step reads it.
            jumpPressed = jumpPressed || Input.GetKeyDown(KeyCode.Space);
        }
    }

    void PlayerMovement()                                               //Controls the game object
    {

        float horizontalAxis = Input.GetAxis("Horizontal");             //Turning input (-1/1-)

        float verticalAxis = Input.GetAxis("Vertical");                 // (-1/1-)

        transform.Translate(Vector3.forward * speed * Time.deltaTime * verticalAxis);                   //Character movement
        // The turn rate is speed * 15 = 105 degrees per second at full input.
        transform.Rotate(Vector3.up * speed*15 * horizontalAxis * Time.deltaTime);

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S))
        {
            animator.SetFloat("Speed_f", 0.4f);
            isWalking = true;
        }
        else
        {
            animator.SetFloat("Speed_f", 0.2f);
            isWalking = false;
        }
        //isOnGround because if we hit the enemy projectile it would make an infinite fly.
        //Also if the player would float up
        if (jumpPressed && isOnGround)                          //Jump when space and on the ground
        {
            // running comes from the previous step. If it is still true after W is released, no
            // branch matches and the press is dropped.
            if (!isWalking && isOnGround && !running)                              //walking is necessary as the distance otherwise would be way too short
            {
                playerRb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);               //Jump
                animator.SetTrigger("Jump_trig");                                           //Jump animation
                isOnGround = false;
            }
            else if (isWalking && isOnGround && !running)
            {
                // Jump impulses are 250 standing, 375 walking and 500 running.
                playerRb.AddForce(Vector3.up * jumpForce *1.5f, ForceMode.Impulse);         //Jump higher to compensate for no run speed
                animator.SetTrigger("Jump_trig");                                           //Jump animation                 
                animator.SetFloat("Speed_f", 0.6f);
                isOnGround = false;
            }
            else if(isWalking && isOnGround && running)
            {
                playerRb.AddForce(Vector3.up * jumpForce*2, ForceMode.Impulse);         //Jump higher while running
                animator.SetTrigger("Jump_trig");                                       //Jump animation                 
                animator.SetFloat("Speed_f", 0.9f);                                     //faster animation and speed because of combination
                isOnGround = false;
            }
        }
        jumpPressed = false;                                    //A press in the air is not kept for the landing
          // Added on top of the normal move: full W plus Shift gives 7 + 7 * 1.5 = 17.5 units per
          // second. running is set after the jump check, so it affects the next step's jump.
          if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W))              //Sprint 
        {
            transform.Translate(Vector3.forward * speed * sprint * Time.deltaTime);     //Speed movement times sprint speed
            animator.SetFloat("Speed_f", 1.2f);                                               //Animation
            running = true;
        }
        else
        {
            running = false;
        }

    }

    void Shooting()            
    {
        // Ticks once per rendered frame, and only while Update allows shooting, so the cooldown
        // stops during knockback.
        count -= 1 * Time.deltaTime;                    //Dog skill timer
        if (Input.GetKeyDown(KeyCode.Mouse0) && count <= 0)
        {
            playerAudio.PlayOneShot(dogSound, 1f);                                              //Dog skill sound
            Instantiate(dogPrefab, dogSpawner.transform.position, transform.rotation);          //Dog skill fire
            count = timeLapse;                                                                  //Dog skill delay
        }
        else if (Input.GetKeyDown(KeyCode.E) && currentMana >= 50)
        {
            Instantiate(ultPrefab, ultSpawner.transform.position, transform.rotation);
            // At 50 per ultimate and maxMana 100, no more than two can be stored.
            currentMana -= 50;
            mana.SetMana(currentMana);
        }


    }




    private void OnCollisionEnter(Collision collision)                                      //Checks for touching the ground and enemy contact
    {
       
        if (collision.gameObject.CompareTag("Ground"))                                      //If character is on the ground
        {
            isOnGround = true;                                                              //Check is onground to true
        }
        if (collision.gameObject.CompareTag("Enemy") && !isDead)                                           //Hit by enemy
        {
            // Do the animation on the ground
            if (isOnGround)                              //Only when on ground the KnockBack is applied
            {
                // A fixed world-space direction that does not depend on where the enemy is; each
                // axis gets 250 impulse.
                Vector3 hitDirection = new Vector3(1, 1, 1);                        //Setting the math for this. Where the player will be moved back when it is hit by the enemy
                KnockBack(hitDirection);                                            //Environment physics is applied to the softdog character
                isOnGround = false;
            }

            //Damage Taken
            currentHealth -= 20;                    //Damage
            playerAudio.PlayOneShot(hurtSound, 1);  //Damage sound
            healthBar.SetHealth(currentHealth);     //enemy cannot hurt currentMana
        }
    }
    void OnTriggerEnter(Collider other)     //When hit in world with the power ups
    {
        if (other.gameObject.CompareTag("PowerUp"))     //Mana
        {
            currentMana += 50;                                      //Picked up 50 mana
            // Clamped, e.g. 80 + 50 = 130 becomes 100.
            if(currentMana >= maxMana)
            {
                currentMana = maxMana;
            }
            mana.SetMana(currentMana);             //Getcomponent
            Destroy(other.gameObject);              //Destroy the mana after
        }
        else if (other.gameObject.CompareTag("HealUp")) //Heal
        {
            currentHealth +=  25;                          //Base value = 25, more increments can be allowed. Test cases differ for each class.
                                                    //Healing way outweights losing health. What can be done for tank? Or tank = base character overall
                                                    //The tank does full health + heal up stats. To counter that the enemies are more pre-dominant towards us now.
            if(currentHealth >= maxHealth)
            {
                currentHealth = maxHealth;          //Caps the health at max health if the healing goes past that value.
            }
            healthBar.SetHealth(currentHealth);     //Getcomponent updates the health
            Destroy(other.gameObject);              //Destroys the game object
        }
    }

    public void ManaFiller(int Mana)                //Adds the given mana to the player
    {
        currentMana += Mana;
        // Clamped, e.g. 90 + 20 = 110 becomes 100.
        if (currentMana >= maxMana)                     
        {
            currentMana = maxMana;                  //Max mana if the bonus happens to go past the max mana
        }
        mana.SetMana(currentMana);                  //getcomponent and shows how much the bar fills based on the given mana
    }

    void KnockBack(Vector3 hitDirection)            //Applying math for the knockback
    {
        knockBackCounter = knockBackTime;           //Counts down
        playerRb.AddForce(hitDirection*knockBackForce, ForceMode.Impulse);   //Adds force to the environment and player object

    }
}
