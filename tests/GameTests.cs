/*
 * Drives Program the way the console does: it loads a scene, feeds input lines to Run, then checks
 * scene names, positions, velocities, HUD text and console output. Start loads the scene and runs
 * one empty frame first, so the new objects have had Start before the listed lines. Each test
 * works on the static engine state left by its last Load. Console.Out is redirected for each test
 * so that sound and log lines can be searched. Lookups go through Find, so a missing object fails
 * with ArgumentException.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests() => Console.SetOut(output);

    static GameController Controller => Find("GameController").GetComponent<GameController>();
    static Transform Transform(string name) => Find(name).transform;
    static Vector2 Velocity(string name) => Find(name).GetComponent<Rigidbody2D>().velocity;
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    static string Scene => SceneManager.GetActiveScene().name;

    static void Start(string scene, params string[] lines)
    {
        Load(scene);
        // Load's frame swaps the scene only at its end, so the prepended empty line is the frame
        // in which the new objects start.
        Play(lines.Prepend("").ToArray());
    }

    static void Play(params string[] lines) => Array.ForEach(lines, Run);

    [Fact]
    public void PlayOpensPrototype1()
    {
        Start("MainMenu", "click Play");
        Assert.Equal("Prototype_1", Scene);
    }

    [Fact]
    public void ExitAndEscapeQuit()
    {
        Application.quitRequested = false;
        Start("Victory", "click Exit");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        Start("Prototype_1", "Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuBackgroundScrollsDownAndWraps()
    {
        Start("MainMenu", "wait 1");
        // By now the Background has run for 51 frames of 0.02 s: the empty start frame and the 50
        // frames of wait 1.
        Assert.Equal(-1.02, Transform("Background").position.y, 3);
        Play("at Background 2 -9.9");
        Assert.Equal(10.18f, Transform("Background").position.y);
    }

    [Fact]
    public void RunningSetsVelocityAndFacing()
    {
        // Each line is its own frame, so the ground contact comes first and the W and left keys
        // are down in separate later frames.
        Start("Prototype_1", "collide Player Ground", "W", "left");
        Assert.Equal(-14, Velocity("Player").x, 3);
        Assert.Equal(22, Velocity("Player").y, 3);
        Assert.True(Transform("Player").localScale.x < 0);
    }

    [Fact]
    public void JumpsOnlyWhenGroundedByWhatIsBelow()
    {
        // The wall sits at (9, 2), beside the player at (0, -3) rather than below it, so touching
        // it must not allow the jump.
        Start("Prototype_1", "W", "collide Player Wall", "UpArrow");
        Assert.Equal(0, Velocity("Player").y);
        Play("collide Player Ground", "Jump", "W");
        Assert.Equal(22, Velocity("Player").y, 3);
    }

    [Fact]
    public void ShieldLastsTwoSecondsAndReturnsAfterFiveOutsidePrototype1()
    {
        Start("Prototype_1", "E");
        Assert.Equal(0, Count("EnergyBall"));
        Start("Prototype_2", "E");
        // The shield ball is linked to the player through Transform.parent.
        Assert.Same(Transform("Player"), Transform("EnergyBall").parent);
        Play("wait 2", "E");
        Assert.Equal(0, Count("EnergyBall"));
        Assert.Equal("3", Controller.shieldTimer.text);
        Play("wait 3", "E");
        Assert.Equal(1, Count("EnergyBall"));
    }

    [Fact]
    public void PlayerScoresACoinOtherTaggedObjectsOnlyMoveIt()
    {
        Start("Prototype_2");
        GameObject coin = Find("Coin");
        Play("trigger Coin Enemy", "trigger Coin Ghost");
        // The implicit bool stays true as long as the coin has not been destroyed.
        Assert.True(coin);
        Play("trigger Coin Ground");
        Assert.False(coin);
        Assert.Equal("Score: 0", Controller.scoreText.text);
        // The old reference now names a destroyed coin, and Find skips destroyed objects, so this
        // returns the replacement.
        coin = Find("Coin");
        Play("trigger Coin Player");
        Assert.False(coin);
        Assert.Equal("Score: 1", Controller.scoreText.text);
        Assert.Contains("play pop", output.ToString());
        Assert.InRange(Transform("Coin").position.x, -7, 7);
        Assert.InRange(Transform("Coin").position.y, -5, 4);
    }

    [Fact]
    public void GoalLeadsToPrototype2ThenVictory()
    {
        Start("Prototype_1");
        Assert.Equal("Goal: 50", Controller.goalText.text);
        foreach (string scene in new[] { "Prototype_2", "Victory" })
        {
            // Fifty points per scene, and the trailing empty line adds one more frame before the
            // scene name is checked.
            Play(Enumerable.Repeat("trigger Coin Player", 50).Append("").ToArray());
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void GhostsSpawnEverySevenSecondsOutsidePrototype1()
    {
        Start("Prototype_1", "wait 7");
        Assert.Equal(0, Count("Ghost"));
        Start("Prototype_2");
        Assert.Equal(10, Math.Abs(Transform("Ghost").position.x));
        Assert.InRange(Transform("Ghost").position.y, -5, 5);
        Assert.Contains("GhostSpawner", output.ToString());
        Play("wait 7");
        Assert.Equal(2, Count("Ghost"));
    }

    [Fact]
    public void GhostChasesThePlayerAndDiesToTheEnergyBall()
    {
        Start("Prototype_2", "at Ghost 10 -3", "E");
        Assert.Equal(9.96, Transform("Ghost").position.x, 3);
        GameObject ghost = Find("Ghost");
        Play("trigger Ghost EnergyBall");
        Assert.False(ghost);
        Assert.True(Find("EnergyBall").GetComponent<Animator>().GetBool("isActive"));
    }

    [Fact]
    public void EnemyPatrolsOutwardAndTurnsAtWallsOnlyHeadingOut()
    {
        Start("Prototype_1");
        Assert.Equal(4, Velocity("Enemy").x, 3);
        Play("collide Enemy Wall", "collide Enemy Wall", "");
        Assert.Equal(-4, Velocity("Enemy").x, 3);
        // Load runs without the empty frame, so the enemy is moved before its Start runs on the
        // next Play.
        Load("Prototype_1");
        Transform("Enemy").position = new Vector2(-5, 2);
        Play("");
        Assert.Equal(-4, Velocity("Enemy").x, 3);
        Assert.True(Transform("Enemy").localScale.x < 0);
    }

    [Fact]
    public void EnemyComesBackFromBelowAndFromTheEnergyBall()
    {
        Start("Prototype_2", "at Enemy 0 -9", "");
        Assert.Equal(6.71f, Math.Abs(Transform("Enemy").position.x));
        Assert.Contains("play firecracker", output.ToString());
        Play("E", "at Enemy 0 0", "trigger Enemy EnergyBall");
        Assert.Equal(6.32f, Transform("Enemy").position.y);
        Assert.True(Find("EnergyBall").GetComponent<Animator>().GetBool("isActive"));
    }

    [Fact]
    public void EnemyTurnsTowardThePlayerBehindIt()
    {
        Start("Prototype_1", "trigger Chaser Player", "", "trigger Chaser Player", "");
        Assert.Equal(-4, Velocity("Enemy").x, 3);
    }

    [Fact]
    public void TouchingAnEnemyOrFallingReloadsTheScene()
    {
        Start("Prototype_1", "trigger Coin Player", "collide Player Enemy", "");
        Assert.Equal("Score: 0", Controller.scoreText.text);
        GameObject player = Find("Player");
        Play("at Player 0 -9.5");
        // The reload built a new Player, so the earlier reference points to a different object.
        Assert.NotSame(player, Find("Player"));
    }
}
