/*
 * Clicks through the menu scenes and the pause menu with Playing's commands. Each step checks the
 * scene it lands on, whether time stops, whether the game quits and how many click sounds play.
 * The scene's name is read from the start of the screen text that Run returns.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Playing
{
    [Fact]
    public void MainMenuPlayLoadsTheFirstIntroAndQuitEndsTheGame()
    {
        Scenes.Load("Main Menu");
        Assert.True(Quits("click Quit"));
        Assert.StartsWith("Intro 1", Run("click Play"));
        Assert.Equal(2, Heard("Click"));
    }

    [Fact]
    public void NextClicksAndMovesFromIntroToIntroToTheGame()
    {
        Scenes.Load("Intro 1");
        Assert.StartsWith("Intro 2", Run("click Next"));
        Assert.StartsWith("Game", Run("click Next"));
        Assert.Equal(2, Heard("Click"));
    }

    [Fact]
    public void EscapeAndThePausedMenuStopTimeResumeRestartAndLeave()
    {
        StartGame();
        GameObject ghost = Spawn(Scenes.GhostPrefab, 0f, 20f);
        Assert.Contains("[Resume]", Run("wait 40", "press Escape"));   //The dog shot is ready
        (float time, Vector3 dog, Vector3 enemy) = (Time.time, Player.transform.position, ghost.transform.position);
        Run("wait 50", "hold W 50", "press Mouse0");
        // While the game is paused, 50 frames, walking and a shot must leave the time, the dog and
        // the ghost exactly as they were.
        Assert.Equal((time, dog, enemy), (Time.time, Player.transform.position, ghost.transform.position));
        Assert.Null(GameObject.Find("Dog(Clone)"));
        Assert.DoesNotContain("[Resume]", Run("press Escape", "wait 1"));
        Assert.True(Time.time > time);

        Run("press Escape");
        Assert.DoesNotContain("[Resume]", Run("click Resume"));
        Assert.Equal(1f, Time.timeScale);

        Assert.StartsWith("Game", Run("press Escape", "click Restart", "wait 5"));
        Assert.Single(Enemies());                                       //A fresh Game, without the ghost
        Assert.Contains("[Resume]", Run("press Escape"));                 //The first Escape of the new game pauses

        Assert.StartsWith("Main Menu", Run("click Menu"));
        Run("click Play", "click Next", "click Next", "wait 5");
        Assert.Contains("[Resume]", Run("press Escape"));
        Assert.Equal(0f, Time.timeScale);

        Assert.True(Quits("click Quit"));
        // Seven clicks: Resume, Restart, Menu, Play, Next, Next and Quit. The Escape presses add
        // no click sound.
        Assert.Equal(7, Heard("Click"));
    }

    private static bool Quits(string command)                          //Whether the command ends the game
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run(command);
        // The handler is detached right after the one command, so a later quit, in this test or
        // another, no longer sets this call's flag.
        Application.quitting -= onQuit;
        return quit;
    }
}
