using UnityEngine;
using UnityEngine.SceneManagement;

//Intro script that loads the scenes
//Update Log:
//Added sounds to the intro script
public class Intro : MonoBehaviour
{
    private AudioSource introSound;                       //Intro sound audio source
    [SerializeField]
    private AudioClip clickSound;                       //Intro sound serialized field
    // Start is called before the first frame update
    void Start()
    {
        introSound = GetComponent<AudioSource>();      //Gets the intro sound when player clicks on a image
    }
    public void FirstIntro()                                //Loads the intro scene
    {
        SceneManager.LoadScene(2);
    }
    public void SecondIntro()                               //Loads the intro scene
    {
        SceneManager.LoadScene(3);
    }

    public void Sound()
    {
        introSound.PlayOneShot(clickSound, 1f);     //Plays the click sound
    }
}
