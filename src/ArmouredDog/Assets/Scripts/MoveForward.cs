using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Update Log:
/// Made projectile to move forwards and to knock back enemies and itself against the wall
/// Added an explosion partical to be used as a projectile for enemies and the dog.
/// </summary>

public class MoveForward : MonoBehaviour
{
    readonly float speed = 25f;                           //Speed of the object this script is attached to
    readonly float timeDelay = 0.02f;                       //The amount of time the object can choose to stay in the world or not
    private float count;                                    //Time
    [SerializeField]
    private ParticleSystem explosionParticle;               //Projectile
    void Start()
    {
        count = timeDelay;                                  //Sets the time to the timeDelay object
    }
    void FixedUpdate()                                      //While this object exists, it will travel from its position towards its forward.
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);         
    }

    private void OnCollisionEnter(Collision collision)      //On collision with objects.
    {
        if (collision.gameObject.CompareTag("Wall"))        //When the gameobject collides with the wall
        {
            StartCoroutine(TimeDelay());                    //Destroys the projectile after the time delay. Not disappearing instantly on touching wall
        }
        if (collision.gameObject.CompareTag("Enemy"))       //When it hits an enemy
        {
            Rigidbody rigidbody = collision.gameObject.GetComponent<Rigidbody>();   //Access the rigidbody component of the object
            Vector3 diffPos = collision.transform.position - transform.position;    //diffPos = difference in position. Find the different in the position between the enemy and projectile
            //Instantiates the explosion projectile each time it makes impact with the enemy
            Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);
            rigidbody.AddForce(diffPos * 2, ForceMode.Impulse);                     //Knocks the enemy back
        }
    }
    IEnumerator TimeDelay()                                                             //Time delay to destory the projectile as it is off-screen. From entering the collider and waiting from said time to the right time it will disapear
    {
        Instantiate(explosionParticle, transform.position, explosionParticle.transform.rotation);           //Explosion on collision of wall for effect

        //Write of the Game Object's end lifetime the game physics wise
        count--;    //Counter and waiter to use in the timer
        yield return new WaitForSeconds(timeDelay);
        if (count <= 0)     //When the count reaches 0 or equal to that than the game object will be destroyed
        {

            Destroy(gameObject);
        }

    }

}
