using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Update Log:
/// Added sounds to the main menus
/// </summary>
public class MainMenu : MonoBehaviour
{
    private AudioSource menuSound;                      //Sound for the main menu of the game
    public AudioClip buttonSound;
    private void Start()
    {
        menuSound = GetComponent<AudioSource>();
    }
    public void PlayGame()
    {
        //For the PlayButton to load the next scene
        
        SceneManager.LoadScene(1);
    }
    public void QuitGame()
    {
        //For the quit button to close the application
        Application.Quit();
    }

    public void ClickSound()
    {
        menuSound.PlayOneShot(buttonSound, 1f);     //Plays a sound when the button for each of these 2 functions are clicked
    }
    
}
