/*
 * Checks the enemies of the Game scene: where the first one appears, how each wave grows and
 * leaves a spinning power-up, what a dog shot does, what each kind gives and how each kind moves.
 * Most tests start with StartGame, which parks the scene's own enemy far off and nearly immovable,
 * so enemy counts include that parked one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Playing
{
    [Fact]
    public void TheGameStartsWithMusicNoScoreAndOneRandomEnemyAtARandomPlace()
    {
        // Select is lazy, so the three loads run only when Distinct enumerates places below, and
        // they run once; the music count is therefore read after all three.
        var places = Enumerable.Range(0, 3).Select(_ =>
        {
            Scenes.Load("Game");
            Assert.Contains("Score: 0", Run("wait 1"));
            Vector3 at = Assert.Single(Enemies()).transform.position;
            // Each random place must fall within -29..28 on both axes, and at least two of the
            // three places must differ, so a fixed spawn point fails.
            Assert.InRange(at.x, -29f, 28f);
            Assert.InRange(at.z, -29f, 28f);
            return (at.x, at.z);
        });
        Assert.True(places.Distinct().Count() > 1);
        Assert.Equal(3, Heard("Music"));
    }

    [Fact]
    public void WhenNoEnemyIsLeftTheNextWaveHasOneMoreAndAPowerUpAppearsAndSpins()
    {
        StartGame();
        Run("wait 50");
        Assert.Single(Enemies());
        UnityEngine.Object.Destroy(Enemies()[0]);
        Run("wait 2");
        Assert.Equal(2, Enemies().Length);
        Transform powerUp = Assert.Single(UnityEngine.Object.FindObjectsOfType<HealOrManaScript>()).transform;
        Run("wait 1");
        // Over ten frames the power-up's rotation must change while its height stays at 1, and the
        // second wave must stay at two.
        Quaternion turn = powerUp.rotation;
        Run("wait 10");
        Assert.Equal(1f, powerUp.position.y);
        Assert.NotEqual(turn.y, powerUp.rotation.y);
        Assert.Equal(2, Enemies().Length);
    }

    [Fact]
    public void AShotBurstsKnocksBackAndTakesTwentyAndTheEnemyGruntsAndGivesMana()
    {
        StartGame();
        Run("wait 40");
        GameObject ghost = Spawn(Scenes.GhostPrefab, 0f, 8f);
        Run("press Mouse0");
        // Waits up to 30 frames for the shot to vanish, which happens when it reaches the ghost
        // eight units ahead.
        for (int i = 0; i < 30 && GameObject.Find("Dog(Clone)") != null; i++)
        {
            Run("wait 1");
        }
        Assert.True(ghost.GetComponent<Rigidbody>().velocity.z > 1f);   //Knocked back
        string screen = Run("wait 1");
        Assert.Contains("Meat Ghost(Clone)", screen);
        Assert.Contains("Health Bar 80/100 RGBA(0.400, 1.000, 0.000, 1.000)", screen);
        Assert.Contains("Mana Bar 10/100", screen);
        Assert.Equal(1, Heard("Grunt"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Theory]
    [InlineData(0, 10, 10)]
    [InlineData(1, 20, 20)]
    [InlineData(2, 15, 15)]
    public void EachKindGivesItsManaForAShotAndItsScoreWhenTheUltimateEndsIt(int kind, int mana, int score)
    {
        StartGame();
        Spawn(Scenes.ManaPrefab, 0f, 0f);
        Spawn(new[] { Scenes.GhostPrefab, Scenes.SandwichPrefab, Scenes.FishPrefab }[kind], 0f, 12f);
        Run("wait 40");                                                 //The fish has landed
        // The mana power-up has put the dog at 50, so the bar shows 50 plus the kind's mana; for
        // example, kind 1, the sandwich, gives 70/100 and later Score: 20.
        Assert.Contains($"Mana Bar {50 + mana}/100", Run("press Mouse0", "wait 25"));
        Run("press E", "wait 30");
        Assert.Contains($"Score: {score}", Run("wait 1"));
        // Only the parked enemy from StartGame is left once the ultimate ends the spawned one.
        Assert.Single(Enemies());
    }

    [Fact]
    public void TheGhostFollowsTheSandwichCirclesThenChargesAndTheFishHopsAtTheDog()
    {
        StartGame();
        GameObject ghost = Spawn(Scenes.GhostPrefab, 0f, 20f);
        GameObject sandwich = Spawn(Scenes.SandwichPrefab, 10f, 0f);
        GameObject fish = Spawn(Scenes.FishPrefab, -10f, 0f);
        Quaternion turn = sandwich.transform.rotation;
        Run("wait 100");
        // After 100 frames the ghost has come in from z 20 and the fish has hopped toward the dog
        // from x -10, while the sandwich keeps x at 10 and only turns.
        Assert.True(ghost.transform.position.z < 18f);
        Assert.True(fish.transform.position.x > -8f);
        Assert.True(Heard("Splash") >= 2);
        Assert.Equal(10f, sandwich.transform.position.x);
        Assert.NotEqual(turn.y, sandwich.transform.rotation.y);
        UnityEngine.Object.Destroy(ghost);
        UnityEngine.Object.Destroy(fish);
        Run("wait 90");
        Assert.Equal(10f, sandwich.transform.position.x);               //4 s circling
        Rigidbody body = sandwich.GetComponent<Rigidbody>();
        Run("wait 40");
        Assert.True(sandwich.transform.position.x < 10f);               //Then it charges
        Assert.InRange(body.velocity.x, -0.4f, -0.1f);                  //Once: one impulse, not one a step
        Run("wait 220");
        Assert.InRange(body.velocity.x, -0.4f, -0.1f);                  //And again 5 s later
    }
}
