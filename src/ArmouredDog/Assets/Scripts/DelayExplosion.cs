using UnityEngine;
/// <summary>
///  A script that plays the explosion sound of the ult and removes it after a delay
/// </summary>

public class DelayExplosion : MonoBehaviour
{
    private AudioSource ultSound;               //Audio for destroying the ult enemy
    public AudioClip explosionSound;            //The sound played when the ult explodes
    private void Start()
    {
        ultSound = GetComponent<AudioSource>();             //Getting the component of audio source
        ultSound.PlayOneShot(explosionSound, 1f);           //Plays the sound
        Destroy(gameObject, 5f);
    }
}
