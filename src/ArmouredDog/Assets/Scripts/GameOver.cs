using UnityEngine;
using TMPro;

/// <summary>
/// Update Log:
/// Designed to End the game if player health turns 0, show game over screen
/// Found the component from Game Manager to Game Over, instead of having a static score 
/// </summary>
public class GameOver : MonoBehaviour
{
    [SerializeField]
    private GameObject gameOver;                                    //If the player is dead load the game over screen
    [SerializeField]
    private GameObject scoreText;                                   //If alive then load the score display
    [SerializeField]
    private TextMeshProUGUI finalScore;                             //Uses the TMP, from Game Manager, to display the final score instead of 
                                                                    //the static score
    private GameManager gameManager;                                //Gets the score from Game Manager
    private PlayerController player;                                //Checks to see if the player is dead or not

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        player = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player.isDead)                                          //if the player is dead
        {
            finalScore.text = "Final Score: " + gameManager.score;  //Final score gets the updated score from Game Manager
            GameIsOver();
        }
        else                                                        //False, then continued play can ocurr
        {
            Alive();
        }

    }
    public void GameIsOver()                                    
    {
        gameOver.SetActive(true);                               //Display Game Over

        scoreText.SetActive(false);                             //Disable score text
    }
    private void Alive()                                        
    {
        gameOver.SetActive(false);                             //Disable Game Over text
    }

}
