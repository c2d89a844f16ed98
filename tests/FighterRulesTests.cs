/*
 * characterControll's rules, each played through the battle scene: a hit taken through defence
 * (capped at 90 with a defend-up), a critical hit and its slow motion, a dodge used up by one hit
 * with an extra turn that keeps the turn, a held resist that blocks one effect and a resistance
 * that blocks every one, poison over the robot's next three turns, a stun that skips the robot's
 * turn, and the win and the loss when blood runs out. Outcomes are forced by setting the percent
 * fields to 0 or 100; blood is read from the bars, icons from the fighters' listStatus.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FighterRulesTests : GameTest
{
    gameControll gc;

    /// <summary>
    /// Level 1 (the robot is fighter 0) with the chosen worm, no critical and no robot item, so
    /// only what a test sets is left to chance.
    /// </summary>
    void Fight(int playerIndex = 2)
    {
        gc = Battle(1, playerIndex);
        gc.player.critical = 0;
        gc.robot.critical = 0;
        gc.robot.lucky = 0;
    }

    /// <summary>
    /// The sprite names of the icons showing on the fighter's Canvas.
    /// </summary>
    static string[] Icons(characterControll c)
    {
        return c.status.transform.Cast<Transform>()
            .Where(t => t.name == "status_icon(Clone)" && t.gameObject.activeSelf)
            .Select(t => t.GetComponent<Image>().sprite.name).ToArray();
    }

    [Fact]
    public void DefenceWithADefendUpTakesAtMostNinetyPercentOffTheHit()
    {
        Fight();
        float full = Blood("robot");
        gc.robot.defend = 30;
        gc.robot.addDefendPlus(70, 1);
        gc.player.Attack(80, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        float lost = gc.player.damage * 0.8f * 0.1f;
        Assert.Equal(full - lost, Blood("robot"), 3);
        Assert.Equal(lost, float.Parse(gc.robot.status.bloodText.text), 3);
    }

    [Fact]
    public void ACriticalHitDoublesTheDamageAndSlowsTimeUntilStopSlowMotion()
    {
        Fight();
        float full = Blood("robot");
        gc.robot.defend = 0;
        gc.player.critical = 100;
        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        Assert.Equal(full - gc.player.damage * 2, Blood("robot"), 3);
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ADodgeIsUsedByOneHitAndAnExtraTurnKeepsTheTurnForTheNext()
    {
        Fight();
        float full = Blood("robot"), playerFull = Blood("player");
        gc.robot.defend = 0;
        gc.robot.getAvoiding(100);
        gc.player.getTurn(1);
        Assert.Contains("status_9", Icons(gc.robot));
        Assert.Contains("status_14", Icons(gc.player));
        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        Assert.Equal(full, Blood("robot"));

        // The extra turn: the attack ends and the robot never plays.
        Run("wait 4");
        Assert.False(gc.secondPlayerTurn);
        Assert.False(gc.robot.this_turn);
        Assert.Equal(playerFull, Blood("player"));

        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        Assert.Equal(full - gc.player.damage, Blood("robot"), 3);
        Run("wait 1");
        Assert.True(gc.secondPlayerTurn);
    }

    [Fact]
    public void AHeldResistBlocksOneEffectAndFullResistanceBlocksTheRest()
    {
        Fight();
        gc.robot.resistance = 0;
        gc.robot.addEffectResist(1);
        gc.player.usingPoison(50);
        Run("wait 1.1");
        Assert.DoesNotContain("status_10", Icons(gc.robot));

        // The kind (stun) meets the resist first; the armed poison then lands.
        gc.player.Attack(100, 3, characterControll.typeAttack.stun);
        Run("wait 0.6");
        string[] icons = Icons(gc.robot);
        Assert.Contains("status_10", icons);
        Assert.Contains("status_0", icons);
        Assert.DoesNotContain("status_2", icons);

        gc.robot.resistance = 100;
        gc.robot.getStun(2);
        gc.robot.getdull();
        Assert.DoesNotContain("status_2", Icons(gc.robot));
        Assert.DoesNotContain("status_7", Icons(gc.robot));

        // Not stunned: the robot's turn comes and it attacks.
        Run("wait 3.5");
        Assert.True(gc.secondPlayerTurn);
        Assert.True(gc.robot.this_turn);
    }

    [Fact]
    public void PoisonTakesItsBloodAtEachOfTheTargetsNextThreeTurns()
    {
        Fight();
        float full = Blood("robot");
        gc.robot.defend = 0;
        gc.robot.resistance = 0;
        gc.robot.damage = 0;
        gc.player.usingPoison(50);
        float lost = gc.player.damage, tick = lost * 50 / 100;
        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        Assert.Equal(full - lost, Blood("robot"), 3);
        Assert.Contains("status_0", Icons(gc.robot));
        gc.player.damage = 0;

        // Each round: the player's harmless attack ends at 1.2 s, the robot's turn starts (the
        // poison ticks) and its harmless attack hands the turn back at 4.9 s.
        for (int turn = 1; turn <= 4; turn++)
        {
            Run("wait 0.8");
            Assert.True(gc.secondPlayerTurn);
            Assert.Equal(full - lost - tick * System.Math.Min(turn, 3), Blood("robot"), 3);
            Assert.Equal(turn < 3, Icons(gc.robot).Contains("status_0"));
            Run("wait 4");
            Assert.False(gc.secondPlayerTurn);
            gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
            Run("wait 0.5");
        }
    }

    [Fact]
    public void AStunnedRobotLosesItsNextTurn()
    {
        Fight();
        float playerFull = Blood("player");
        gc.robot.resistance = 0;
        gc.player.Attack(100, 3, characterControll.typeAttack.stun);
        Run("wait 0.6");
        Assert.Contains("status_2", Icons(gc.robot));

        // The turn passes to the robot, which loses it: the player plays again.
        Run("wait 0.7");
        Assert.False(gc.secondPlayerTurn);
        Assert.DoesNotContain("status_2", Icons(gc.robot));
        Run("wait 4");
        Assert.False(gc.robot.this_turn);
        Assert.Equal(playerFull, Blood("player"));

        // The stun is used up: after the next attack the robot plays.
        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 4");
        Assert.True(gc.secondPlayerTurn);
        Assert.True(gc.robot.this_turn);
    }

    [Fact]
    public void TheRobotAtNoBloodWinsTheLevel()
    {
        Fight();
        gc.player.damage = 1000;
        gc.player.Attack(100, 1, characterControll.typeAttack.nomal);
        Run("wait 0.6");
        Assert.Equal(0f, Blood("robot"));
        Assert.True(gameControll.pauseGame);
        Run("wait 4.5");
        Assert.True(gc.winBoard.activeSelf);
        Assert.False(gc.looseBoard.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("level_open"));
    }

    [Fact]
    public void ThePlayerAtNoBloodLosesTheLevel()
    {
        Fight();
        gc.player.defend = 0;
        gc.robot.damage = 1000;
        // New letters end the player's turn a second later; the robot attacks 1 s after that.
        Run("send GC buttonClick 2", "wait 3");
        Assert.Equal(0f, Blood("player"));
        Assert.True(gameControll.pauseGame);
        Run("wait 4.5");
        Assert.True(gc.looseBoard.activeSelf);
        Assert.False(gc.winBoard.activeSelf);
        Assert.NotEqual(2, PlayerPrefs.GetInt("level_open"));
    }
}
