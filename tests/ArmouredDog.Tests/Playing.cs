using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]     //The engine's state is static

/// <summary>
/// Plays the example's scenes as a player would: its commands, and what the screen and the speakers give.
/// </summary>
public abstract class Playing : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter heard = new StringWriter();        //The clips the speakers played

    protected Playing()
    {
        Console.SetOut(heard);
        Time.timeScale = 1f;                                            //A fresh start of the program
        PausedMenu.gameIsPaused = false;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static GameObject Player => GameObject.Find("Player");

    protected static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
        {
            screen = Program.Run(command);
        }
        return screen;
    }

    protected static void StartGame()                                   //The Game scene, its first enemy parked far off and held still
    {
        Scenes.Load("Game");
        Aside(() => { });
        foreach (GameObject enemy in Enemies())
        {
            enemy.transform.position = new Vector3(25f, enemy.transform.position.y, -25f);
            enemy.GetComponent<Rigidbody>().mass = 1e9f;
        }
        Run("wait 1");
    }

    protected int Heard(string clip)                                    //How often the speakers played the clip
    {
        return heard.ToString().Split('\n').Count(line => line.Trim() == "sound: " + clip);
    }

    protected static void Hurt()                                        //A Meat Ghost touches the dog once, then goes; the dog lands
    {
        Vector3 dog = Player.transform.position;
        GameObject ghost = Spawn(Scenes.GhostPrefab, dog.x, dog.z + 1f);
        Run("wait 2");
        UnityEngine.Object.Destroy(ghost);
        Run("wait 100");
    }

    protected static GameObject[] Enemies()
    {
        return UnityEngine.Object.FindObjectsOfType<Rigidbody>().Where(b => b.CompareTag("Enemy")).Select(b => b.gameObject).ToArray();
    }

    protected static GameObject Spawn(GameObject prefab, float x, float z)  //The prefab's instance, put there after its Start, and a frame
    {
        GameObject spawned = null;
        Aside(() => spawned = UnityEngine.Object.Instantiate(prefab));
        spawned.transform.position = new Vector3(x, spawned.transform.position.y, z);
        Run("wait 1");
        return spawned;
    }

    private static void Aside(Action start)                             //The dog is lifted out of reach while new objects take their random places
    {
        Transform dog = Player.transform;
        Rigidbody body = Player.GetComponent<Rigidbody>();
        (Vector3 place, Vector3 speed) = (dog.position, body.velocity);
        dog.position = place + new Vector3(0f, 100f, 0f);
        start();
        Run("wait 1");
        (dog.position, body.velocity) = (place, speed);
    }
}
