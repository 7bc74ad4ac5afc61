/*
 * Checks the dog's controls and stats in the Game scene: walking, turning, sprinting, jumping, the
 * shot and its cooldown, the mana-costing ultimate, enemy touches, power-ups, death and bar
 * colours. Time moves in frames of 0.02 s, as Peak's 100 frames for 2 s show. Hurt is one enemy
 * touch worth twenty health.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests : Playing
{
    [Fact]
    public void WAndSMoveADTurnAndShiftSprints()
    {
        StartGame();
        Run("hold W 50");
        // 50 frames is 1 s, so walking covers 7 a second; 25 frames of S take back half of that,
        // down to 3.5.
        Assert.Equal(7f, Player.transform.position.z, 0.01f);
        Run("hold S 25");
        Assert.Equal(3.5f, Player.transform.position.z, 0.01f);
        Run("hold D 50");
        Assert.Equal(MathF.Sin(105f * MathF.PI / 180f), Player.transform.forward.x, 0.01f);  //2.1 degrees a frame
        Run("hold A 50");
        // 50 frames of A undo the 105 degrees, so the dog faces straight along z again.
        Assert.Equal(1f, Player.transform.forward.z, 0.01f);
        Run("hold LeftShift W 50");
        Assert.Equal(3.5f + 7f + 10.5f, Player.transform.position.z, 0.01f);
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGroundAndHigherWalkingAndHigherStillSprinting()
    {
        StartGame();
        float stand = Peak("press Space");
        float walk = Peak("hold W 5", "hold W Space 2");
        float sprint = Peak("hold LeftShift W 5", "hold LeftShift W Space 2");
        // The second Space comes 10 frames into the first jump, while the dog is in the air, so
        // the peak must equal a standing jump.
        float twice = Peak("press Space", "wait 10", "press Space");
        Assert.True(0.5f < stand && stand < walk && walk < sprint, $"{stand} {walk} {sprint}");
        Assert.Equal(stand, twice, 0.01f);
    }

    [Fact]
    public void Mouse0BarksAndFiresAtMostOnceEvery08SecondsAndTheShotBurstsAtAWall()
    {
        StartGame();
        Run("press Mouse0");
        Assert.Null(GameObject.Find("Dog(Clone)"));                    //Not in the first 0.8 s
        Run("wait 40", "press Mouse0");
        GameObject shot = GameObject.Find("Dog(Clone)");
        Assert.Equal("(0.00, 0.70, 1.20)", shot.transform.position.ToString());
        Run("wait 10", "press Mouse0");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MoveForward>());
        // In 10 frames, or 0.2 s, the shot went from z 1.2 to 6.7, which is 27.5 a second. The
        // press at that frame fired nothing because the cooldown was still running.
        Assert.Equal(6.7f, shot.transform.position.z, 0.01f);
        Run("wait 35", "press Mouse0");
        // 35 more frames make 45 since the first shot, which is past the 40-frame cooldown, so a
        // second shot flies.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<MoveForward>().Length);
        Assert.Equal(2, Heard("Bark"));
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Run("wait 20");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));          //At the wall
        Assert.DoesNotContain(shot.GetComponent<MoveForward>(), UnityEngine.Object.FindObjectsOfType<MoveForward>());
    }

    [Fact]
    public void EWithFiftyManaRoarsAndCastsTheUltimateThatExplodesASecondAfterItHits()
    {
        StartGame();
        Run("wait 5", "press E");
        Assert.Null(GameObject.Find("Ultimate(Clone)"));               //No mana yet
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        GameObject ghost = Spawn(Scenes.GhostPrefab, 0f, 8f);
        // E spends all 50 mana from the power-up at once, leaving 0.
        Assert.Contains("Mana Bar 0/100", Run("press E"));
        Assert.Equal(1, Heard("Roar"));
        Rigidbody enemy = ghost.GetComponent<Rigidbody>();
        for (int i = 0; i < 30 && enemy.velocity.z <= 0f; i++)
        {
            Run("wait 1");
        }
        Assert.True(enemy.velocity.z > 5f);                             //Knocked back
        // 45 frames after the hit, the ghost is dead for Score: 10; the ultimate's explosion
        // follows only within the next 5 frames.
        Assert.Contains("Score: 10", Run("wait 45"));
        Assert.Null(GameObject.Find("Ult Explosion(Clone)"));
        Run("wait 5");
        Assert.NotNull(GameObject.Find("Ult Explosion(Clone)"));
        Assert.Null(GameObject.Find("Ultimate(Clone)"));
        Assert.Equal(1, Heard("Boom"));
        Run("wait 145");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));          //The ghost's burst, 4 s
        Run("wait 10");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Run("wait 90");
        Assert.NotNull(GameObject.Find("Ult Explosion(Clone)"));       //The ultimate's, 5 s
        Run("wait 10");
        Assert.Null(GameObject.Find("Ult Explosion(Clone)"));

        Spawn(Scenes.ManaPrefab, 0f, 0f);
        // With no enemy to hit, the ultimate flies to a wall and explodes there within 70 frames.
        Run("wait 1", "press E", "wait 70");
        Assert.Null(GameObject.Find("Ultimate(Clone)"));               //At a wall at once
        Assert.NotNull(GameObject.Find("Ult Explosion(Clone)"));
    }

    [Fact]
    public void AnEnemysTouchHurtsAndKnocksBackOnlyOnTheGround()
    {
        StartGame();
        Run("press Space", "wait 5");
        GameObject ghost = Spawn(Scenes.GhostPrefab, 0f, 1f);
        Assert.Contains("Health Bar 80/100", Run("wait 1"));
        Assert.Equal(0f, Player.GetComponent<Rigidbody>().velocity.x);     //In the air: not knocked back
        UnityEngine.Object.Destroy(ghost);
        Run("wait 100");
        Hurt();
        Assert.Contains("Health Bar 60/100", Run("wait 1"));
        Assert.Equal(2, Heard("Hurt"));
        // On the ground the touch hurts again, down to 60, and pushes the dog past x 1.
        Assert.True(Player.transform.position.x > 1f);                  //Knocked back
    }

    [Fact]
    public void PowerUpsGiveManaAndHealthUpToAHundredAndGo()
    {
        StartGame();
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        string screen = Run("wait 1");
        Assert.Contains("Mana Bar 50/100", screen);
        Assert.DoesNotContain("Mana(Clone)", screen);
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        Assert.Contains("Mana Bar 50/100", Run("wait 1", "press E"));     //Held at 100, so 50 after the ultimate
        Hurt();
        Hurt();
        Vector3 dog = Player.transform.position;
        Spawn(Scenes.HealPrefab, dog.x, dog.z);
        // Two hurts left 60, so the heal gives 25.
        Assert.Contains("Health Bar 85/100", Run("wait 1"));
        Spawn(Scenes.HealPrefab, dog.x, dog.z);
        // At 85 the second heal is still used up and removed, though it can fill only to 100.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<HealOrManaScript>());
        Hurt();
        Assert.Contains("Health Bar 80/100", Run("wait 1"));            //Held at 100 before the hurt
    }

    [Fact]
    public void AtNoHealthTheDogDiesAndStopsAndGameOverShowsTheFinalScore()
    {
        StartGame();
        for (int i = 0; i < 5; i++)
        {
            // Five hurts of twenty use up all 100 health.
            Hurt();
        }
        string screen = Run("wait 200");
        Assert.True(Player.GetComponent<PlayerController>().isDead);
        Assert.Contains("Final Score: 0", screen);
        Assert.DoesNotContain("\n  Score: 0", screen);
        Vector3 dog = Player.transform.position;
        Run("hold W D 50", "press Mouse0");
        // A dead dog is not moved by W and D, so x plus z stays within 0.1, and Mouse0 fires no
        // shot.
        Assert.Equal(dog.x + dog.z, Player.transform.position.x + Player.transform.position.z, 0.1f);
        Assert.Null(GameObject.Find("Dog(Clone)"));
    }

    [Fact]
    public void TheBarsFollowTheirValuesAlongTheirGradient()
    {
        StartGame();
        string screen = Run("wait 1");
        Assert.Contains("Health Bar 100/100 RGBA(0.000, 1.000, 0.000, 1.000)", screen);
        Assert.Contains("Mana Bar 0/100 RGBA(1.000, 0.000, 0.000, 1.000)", screen);
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        Hurt();
        screen = Run("wait 1");
        // The health colour at 80/100, with r at 0.4, lies 0.6 of the way from the yellow the mana
        // bar shows at half to the green of a full health bar, as Gradient.Evaluate's linear blend
        // gives.
        Assert.Contains("Health Bar 80/100 RGBA(0.400, 1.000, 0.000, 1.000)", screen);
        Assert.Contains("Mana Bar 50/100 RGBA(1.000, 1.000, 0.000, 1.000)", screen);
    }

    private static float Peak(params string[] commands)                 //The dog's highest point in the 2 s after the commands
    {
        Run(commands);
        // top starts at 0, so a dog that never rises above the ground reads 0; y is sampled after
        // each of the 100 frames.
        float top = 0f;
        for (int i = 0; i < 100; i++)
        {
            Run("wait 1");
            top = Math.Max(top, Player.transform.position.y);
        }
        return top;
    }
}
