using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
/// <summary>
/// Counts the number of enemies left and spawns a bigger wave once all are gone.
///
/// Associated code with the Game Manager object to handle monster spawning and powerups for the player
/// </summary>

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private int spawnWave = 1;                                  //Number of enemies in the current wave
    private AudioSource music;                                  //Background music

    [SerializeField]
    private List<GameObject> monsters;                          //List of enemy prefabs to what type of enemies are incoming                                                   
    [SerializeField]
    private List<GameObject> powerUps;                          //List of power up prefabs 

    [SerializeField]
    private TextMeshProUGUI scoreText;                          //Content for score to be stored and updated each time an enemy is defeated
    [SerializeField]
    private int enemyCount1;                                    //Debugging values
    [SerializeField]
    private int enemyCount2;
    [SerializeField]
    private int enemyCount3;
    [SerializeField]
    private int totalEnemy;
    public int score;                                           //Current score, cannot be negative because we are never deducting 
                                                                //from score when an enemy scores a hit on us

    // Start is called before the first frame update
    void Start()
    {
        music = GetComponent<AudioSource>();
        music.Play();
        score = 0;
        // score is 0 here, so this only writes "Score: 0" to the label.
        ScoreUpdate(score);                                     //Score updates on the object
        EnemySpawner(spawnWave);                                //Spawn a wave of enemies
    }

    // Update is called once per frame
    void Update()
    {
        // Only these three types are counted, so an enemy of any other type would not hold back
        // the next wave. Inactive objects are not found.
        enemyCount1 = FindObjectsOfType<MeatGhost>().Length;    //Debugging on how many of each kind there are/spawned
        enemyCount2 = FindObjectsOfType<FlyingSandwich>().Length;
        enemyCount3 = FindObjectsOfType<JumpingFish>().Length;
        totalEnemy = enemyCount1 + enemyCount2 + enemyCount3;   //Intergration of the 3 enemies together to form a total

        // Wave n spawns n enemies: 1 in the first wave, 2 in the next, and so on.
        if (totalEnemy == 0)                                    //When a wave has been detected to be empty of enemies it shall proceed
        {
            spawnWave++;                                        //New wave begins!
            PowerUpSpawner();                                   //Spawns a random power up. This is the only location that it spawns power ups
            EnemySpawner(spawnWave);                            //Spawns a new wave
        }
    }

    public void EnemySpawner(int Enemies)                        //If the enemy wave spawner is called
    {
        // A count of zero or less spawns nothing.
        for (int i = 0; i < Enemies; i++)
        {
            // The int overload excludes the max, so the result is a valid index. With an empty
            // list the indexer throws.
            int randomMonster = Random.Range(0, monsters.Count);                //Store a value of which enemy to spawn
            // Spawns at the prefab's own position; each enemy moves itself to a random point in
            // its Start.
            Instantiate(monsters[randomMonster]);                               //Spawn random enemy
        }

    }
    private void PowerUpSpawner()                                                // Power up randomize spawn by a round
    {
        int randomPowerUp = Random.Range(0, powerUps.Count);                    //RNG numbers 0-Count 1
        // Placed at the prefab's stored position and rotation.
        Instantiate(powerUps[randomPowerUp]);                                   //Instantiate a random object
    }
    public void ScoreUpdate(int updateScore)                                    //Updates the score in-game
    {
        score += updateScore;                                                   //Adds to the score
        scoreText.text = "Score: " + score;
    }

}
