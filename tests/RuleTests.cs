/*
 * Each fact loads a level, drives the player through Game commands, then asserts one gameplay rule
 * from the resulting state: jump and fall limits, jacket drain, caps on jackets and lives, quiz
 * panels, shooting limits, enemy fire, enemy immunity and message timing. Every fact calls
 * Game.Load first, and some load a second level midway to check another case on a fresh scene.
 * MakeTheSolenoid calls CollectTheParts before its panel steps.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Interaction = PlayerState.playerInteractionStates;
using Magnetic = PlayerState.playerMagStates;

// The rules and branches that the jobs rest on.
public class RuleTests
{
    // Level 3's Charger and Magnet, then the magnet broken against BreakMagnet.
    public static void CollectTheParts()
    {
        Game.Load(3);
        Game.MoveTo(4);
        Game.MoveTo(7);
        Game.MoveTo(9);
    }

    /// <summary>
    /// Runs CollectTheParts, closes help, opens the solenoid panel, drags Charger, Magnet and
    /// Magnet1 onto targets of the same names, then hides the panel; the waits space out the
    /// presses.
    /// </summary>
    public static void MakeTheSolenoid()
    {
        CollectTheParts();
        Game.Do("wait 140", "press closeHelp", "wait 70", "press showSolenoidPanel", "wait 1");
        Game.Do("drag Charger Charger", "drag Magnet Magnet", "drag Magnet1 Magnet1", "press hideSolenoidPanel");
    }

    [Fact]
    public void NoJumpInTheAirAndAShortFallCostsNothing()
    {
        Game.Load(1);
        // The second jump input comes while the player is already in the air, so vertical speed
        // must stay under 9, showing it added no second impulse.
        Game.Do("up 2", "wait 20", "up 5");
        Assert.True(Game.Body.velocity.y < 9);
        Game.Do("wait 60");
        // Magnetised at level 2 and moved to (-3, 8), the player must land at y 1 after pressing
        // magnetise, with the jacket value still near full.
        Game.Magnetise(2);
        Game.MoveTo(-3, 8);
        Game.Do("press magnetise", "wait 60");
        Assert.Equal(1, Game.Position.y, 1);
        Assert.InRange(Game.Jacket.JacketMagnetisationValue, 0.99f, 1);
    }

    [Fact]
    public void AnEmptyJacketUsesUpOneAndNoneLeftDemagnetises()
    {
        Game.Load(2);
        Game.Magnetise(1);
        // A value just above zero runs out within 20 steps and must use up the only jacket: the
        // count drops to 0, the value resets to 1, magnetism ends and the fill image reads 0.
        Game.Jacket.JacketMagnetisationValue = 0.01f;
        Game.Do("wait 20");
        Assert.Equal(0, Game.Jacket.JacketCount);
        Assert.Equal(1, Game.Jacket.JacketMagnetisationValue);
        Assert.Equal(Magnetic.notMagnetised, Game.State.PlayerMagneticstate);
        Assert.Equal(0, Game.Find("JacketFill").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Game.Do("press magnetise", "wait 1");
        Assert.Equal(Magnetic.notMagnetised, Game.State.PlayerMagneticstate);
        // The drain stopped with the last jacket: a new one stays full.
        Game.Jacket.JacketCount = 1;
        Game.Do("wait 60");
        Assert.Equal(1, Game.Jacket.JacketMagnetisationValue);
    }

    [Fact]
    public void AtMostThreeJacketsAndThreeLives()
    {
        Game.Load(1);
        // Both counts start at 3, so whatever the walk to 6 and the answer at 14 grant must leave
        // them at 3.
        Game.Jacket.JacketCount = 3;
        Game.Health.PlayerLifeCount = 3;
        Game.MoveTo(6);
        Assert.Equal(3, Game.Jacket.JacketCount);
        Game.MoveTo(14);
        Game.Do("wait 70", "press opt3");
        Assert.Equal(3, Game.Health.PlayerLifeCount);
        Assert.Equal(3, Game.Jacket.JacketCount);
        Game.Do("wait 70", "press closeWin", "wait 70");
    }

    [Fact]
    public void QuestionTwoOpensTheFirstWinPanel()
    {
        Game.Load(2);
        Game.MoveTo(15);
        Game.Seconds(1.2f);
        Assert.Equal("What makes the magnetic field of a solenoid stronger?", Game.Find("Question").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("More current through the coil", Game.Text("opt2Text"));
        // Option 2 is the correct answer, so only Win1Panel opens; closing it must restore
        // timeScale to 1.
        Game.Do("press opt2");
        Game.Seconds(1.2f);
        Assert.True(Game.Find("Win1Panel"));
        Assert.Null(Game.Find("Win2Panel"));
        Game.Do("press closeWin");
        Game.Seconds(1.2f);
        Assert.Null(Game.Find("Win1Panel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoShotOnTheRobotOrWithoutBullets()
    {
        Game.Load(2);
        Game.MoveTo(3);
        // Bullets are counted once the player reaches x 3, so the shot at x -10.5 can be checked
        // for spending nothing.
        int bullets = Game.Bullets;
        Game.MoveTo(-3);
        Game.MoveTo(-10.5f);
        Game.Do("press shoot");
        Assert.Equal(bullets, Game.Bullets);
        Assert.Null(Game.Find("Bullet(Clone)"));

        Game.Load(1);
        Game.Arm(1);
        // The 500 cap keeps the loop finite if shooting ever stops using bullets.
        for (int shots = 0; shots < 500 && Game.Bullets > 0; shots++)
        {
            Game.Do("press shoot");
        }
        // After the wait, a press with an empty stock must still read X0 and spawn no bullet.
        Game.Do("wait 120", "press shoot");
        Assert.Equal("X0", Game.Text("Bullets"));
        Assert.Null(Game.Find("Bullet(Clone)"));
    }

    [Fact]
    public void EnemyGunsSpareThePlayerOutOfRangeOrBehindThem()
    {
        Game.Load(1);
        Game.MoveTo(44);
        Game.Seconds(1);
        Game.MoveTo(66);
        Game.Seconds(3);
        Assert.Null(Game.Find("Bullet(Clone)"));
        Assert.Equal(1, Game.HealthBar);
    }

    [Fact]
    public void TheLastLifeOpensTheHudAndTheFireWarnsOnce()
    {
        Game.Load(1);
        Game.Health.PlayerLifeCount = 0;
        Game.MoveTo(50);
        Game.Seconds(7.5f);
        Assert.True(Game.Find("HUDPanel"));

        Game.Load(3);
        int warnings = 0;
        // Only fireWarning messages are counted, and the handler is removed before asserting so
        // the static event keeps no stale subscriber.
        Action<string> count = id => warnings += id == "fireWarning" ? 1 : 0;
        EventBroker.OnShowMessage += count;
        Game.MoveTo(80.8f);
        Game.Seconds(2);
        EventBroker.OnShowMessage -= count;
        Assert.Equal(1, warnings);
        // Two seconds at x 80.8 must cost about a tenth of the health bar.
        Assert.InRange(Game.HealthBar, 0.89f, 0.91f);
    }

    [Fact]
    public void Level3EnemyIgnoresBulletsAndFinalEnemyTakesOnlyTheKiller()
    {
        Game.Load(3);
        Game.Arm(3);
        GameObject inFire = Game.Find("Level3Enemy");
        GameObject finalEnemy = Game.Find("FinalEnemy");
        inFire.transform.position = new Vector3(87, 1);
        Game.MoveTo(85);
        Game.Do("press shoot", "wait 10", "press shoot", "wait 10", "press shoot", "wait 10", "press shoot", "wait 10");
        // Assert.True on a GameObject uses Unity's bool conversion, which turns false once the
        // object is destroyed, so this proves four shots left the enemy standing.
        Assert.True(inFire);
        inFire.transform.position = new Vector3(82, 1);
        // Left alone, the suspended ball falls past the final enemy's patrol.
        Game.MoveTo(-3);
        Game.Do("left 3", "press shoot", "wait 30", "press shoot", "wait 30");
        Assert.True(finalEnemy);
        Game.Seconds(18);
        Assert.True(finalEnemy);
        Assert.False(inFire);
    }

    [Fact]
    public void ASuspendedBallShotOverTheFinalEnemyFallsAndBothGo()
    {
        Game.Load(3);
        // Game time is recorded at load so the sequence can be required to finish within 3
        // seconds.
        float loaded = Time.time;
        Game.Do("left 50", "up 2", "wait 8", "press shoot", "wait 60");
        Assert.True(Time.time - loaded < 3);
        Assert.Null(Game.Find("SuspendedBall"));
        Assert.Null(Game.Find("FinalEnemy"));
    }

    [Fact]
    public void AMessageHidesSixSecondsAfterTypingAndNotByAnOldTimer()
    {
        Game.Load(1);
        EventBroker.ShowMessage("story2");
        // The story message gets 7.2 seconds before fireWarning replaces it.
        Game.Seconds(3.2f + 4);
        EventBroker.ShowMessage("fireWarning");
        Game.Seconds(2.5f);
        Assert.StartsWith(" Careful", Game.Text("Message"));
        // Six seconds later the full text must still be shown, so no timer left over from story2
        // hides it; one more second clears it.
        Game.Seconds(6);
        Assert.Equal(" Careful: fire burns your health away.", Game.Text("Message"));
        Game.Seconds(1);
        Assert.Equal("", Game.Text("Message"));
    }
}
