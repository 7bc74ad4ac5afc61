using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Update Log:
/// Created the basic Paused Menu, health bar and mana bar were buggy however so nothing was done except on the buttons.
/// Added some sounds for the paused menu
/// </summary>
public class PausedMenu : MonoBehaviour
{
    public static bool gameIsPaused;                  //Checks to see if the game is paused

    private AudioSource clickSound;                       //Sound for the paused menu
    [SerializeField]
    private AudioClip sound;
    public GameObject pausedMenu;                       //Paused menu gameobject

    private void Start()
    {
        clickSound = GetComponent<AudioSource>();
    }
    private void Update()               //Checks if the player hits the esc key
    {
        if (Input.GetKeyDown(KeyCode.Escape))           //Escape while game is running
        {
            if (gameIsPaused)                           //gameIsPaused is updated to true in Paused()
            {
                Resume();                               //If the game is paused via esc, it will resume the game
            }
            else
            {
                Paused();                               //Otherwise it will paused the game
            }
        }
    }
    public void Resume()                                //Pause menu will  now be disabled and the gameIsPaused gets toggled to false again, back to normal. Timescale = 1 again as well
    {
        pausedMenu.SetActive(false);                    //Gameobject false
        Time.timeScale = 1f;                            //Resumes the time
        gameIsPaused = false;                           //Pressing esc and the bool is toggled false because the game is no longer paused
    }
    void Paused()                                       //Active the pause menu and the time is frozen by making the timescale 0. Gameispaused is true meaning condition can be read to with false
    {
        pausedMenu.SetActive(true);                     //Gameobject set to true
        Time.timeScale = 0f;                            //Time freezes
        gameIsPaused = true;                            //Updates the pause menu state

    }
    public void Restart()                               //Resets the game upon the click of button
    {
        Time.timeScale = 1f;                            //Disables the time freeze
        gameIsPaused = false;                           //The next scene starts unpaused
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);     //Reloads the current scene
    }
    public void Menu()
    {
        Time.timeScale = 1f;                            //Disables the time freeze
        gameIsPaused = false;                           //The next scene starts unpaused
        SceneManager.LoadScene(0);
    }
    public void QuitGame()                              //Exits the application/game
    {
        Application.Quit();
    }

    public void ClickSound()                            //Plays the sound
    {
        clickSound.PlayOneShot(sound, 1f);
    }
    
}
