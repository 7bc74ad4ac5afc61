using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Update Log:
/// MAde the ultimate projectile that goes into the world space and sets a big boomery boom
/// when the player collides with the enemy, takes a second, then BOOM, then wall bump.
/// 
/// Added the explosion partical as a projectile, and added an sound effect when spawned.
/// </summary>
public class Ultimate : MonoBehaviour
{
    float speed = 20f;                      //Speed itself
    float timeDelay = 1f;                   //small delay when bumped against the enemy
    private float count;                    //Dependency on timedelaytimer
    private AudioSource roar;               //Sound when the ultimate is casted
    [SerializeField]
    private ParticleSystem explosionParticle;//Projectile
    [SerializeField]
    private AudioClip roarSound;            //Noise when cast
    // Start is called before the first frame update
    void Start()
    {
        roar = GetComponent<AudioSource>();         //Get the component
        roar.PlayOneShot(roarSound, 1f);            //Play the cast sound
        count = timeDelay;
    }
    void Update()                                   //Ult shot itself
    {
        //Moves the ult forward through the world space
        transform.Translate(Vector3.forward * speed * Time.deltaTime);      
    }

    private void OnCollisionEnter(Collision collision)  //Touch for the objects
    {
        if (collision.gameObject.CompareTag("Wall"))    //If the object touches the wall, it spawns the particles and destroy gameobject
        {
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);   //Object = projectile, destroy it on impact
            Destroy(gameObject);
        }
        if (collision.gameObject.CompareTag("Enemy"))       //Once it's hits the enemy
        {
            Rigidbody rigidbody = collision.gameObject.GetComponent<Rigidbody>();      // Add force to the enemy
            Vector3 diffPos = collision.transform.position - transform.position;       // a what direction the enemy should go
            rigidbody.AddForce(diffPos * 6, ForceMode.Impulse);                        // Enemy is sent back

            StartCoroutine(TimeDelay());        //Delay begins and counter on each touch - timer
            

        }
    }

    IEnumerator TimeDelay()                     //Time delay coroutine before the ult explodes
    {
        count--;
        yield return new WaitForSeconds(timeDelay);             //Waits after touching the enemy
        if (count <= 0)                                         //When the count hits zero it will spawn the partical and destroy the ult
        {
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
            Destroy(gameObject);

        }

    }

}
