/*
 * Runs fights through World's helpers and checks FightControl's numbers and the enemy's clips and
 * texts against values worked from the scene's settings: HP 60, power 3, block status 10,
 * WaitingTime 1. Each test starts its own fight, then presses keys, sets the combo by hand or runs
 * frames before asserting.
 */
using DragonBones;
using TMPro;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void LevelsOfModeOneSetTheStatsAndOtherModesKeepTheScenes()
    {
        // Mode 1 levels set the stats; level 1, say, gives powers 3 and 4 and block status 12,
        // with HP 60.
        foreach (var (level, playerPower, enemyPower, block) in new[] { (0, 3, 3, 10), (1, 3, 4, 12), (2, 2, 5, 12) })
        {
            var fight = World.StartFight(mode: 1, level: level);
            Assert.Equal((60, 60, playerPower, enemyPower, block),
                (fight.PlayerHP, fight.EnemyHP, fight.PlayerPower, fight.EnemyPower, fight.EnemyBlockStatus));
        }
        // Mode 2 ignores the level and keeps the builder's 3, 3 and 10.
        var endless = World.StartFight(mode: 2, level: 2);
        Assert.Equal((60, 60, 3, 3, 10), (endless.PlayerHP, endless.EnemyHP, endless.PlayerPower, endless.EnemyPower, endless.EnemyBlockStatus));
    }

    [Fact]
    public void BlockChanceFallsAsTheComboRises()
    {
        var fight = World.StartFight(mode: 1);
        var enemy = World.Get<UnityArmatureComponent>("Enemy").animation;

        // With no combo the enemy always blocks: the combo still rises.
        World.Punch(KeyCode.LeftArrow);
        Assert.Equal("FightGuardHead", enemy.lastAnimationName);
        Engine.Run(0.6f);
        Assert.Equal((60, 1f), (fight.EnemyHP, fight.PlayerCombo));

        // At the block status the enemy never blocks: the damage lands after 0.5 x WaitingTime.
        fight.PlayerCombo = fight.EnemyBlockStatus;
        World.Punch(KeyCode.RightArrow);
        Assert.Equal("FightHitHeadLeft", enemy.lastAnimationName);
        // 0.3 s is before the 0.5 s delay, so the 3 damage lands only within the next 0.1 s.
        Engine.Run(0.3f);
        Assert.Equal(60, fight.EnemyHP);
        Engine.Run(0.1f);
        Assert.Equal(60 - fight.PlayerPower, fight.EnemyHP);
    }

    [Fact]
    public void EnemyAttackHitsOrIsGuarded()
    {
        var fight = World.StartFight(mode: 1);
        fight.PlayerCombo = 4;

        World.EnemyAttacks(1);
        Assert.Equal((60 - fight.EnemyPower, 0f), (fight.PlayerHP, fight.PlayerCombo));
        // A guarded attack is expected to leave HP at 57 and set the combo to 1; attack 5 still
        // costs 1 HP though guarded.
        World.EnemyAttacks(2, guard: true);
        Assert.Equal((57, 1f), (fight.PlayerHP, fight.PlayerCombo));
        World.EnemyAttacks(5, guard: true);
        Assert.Equal((56, 1f), (fight.PlayerHP, fight.PlayerCombo));
    }

    [Fact]
    public void EndlessScoreRisesAndTheHighScoreIsKept()
    {
        var fight = World.StartFight(mode: 2);
        fight.PlayerCombo = fight.EnemyBlockStatus;
        World.Punch(KeyCode.LeftArrow);
        World.Punch(KeyCode.DownArrow);
        // Two unblocked punches of 3 each make 6; the text must match exactly, line break and
        // spaces too.
        Assert.Equal("HighScore: 6\n        Score: 6", World.Get<TextMeshProUGUI>("ScoreText").text);

        World.Click("CanvasControl", "NextLevel");
        // The first step loads Fight at its end and the second runs Start on the new scripts; the
        // old FightControl is destroyed, so it is fetched again.
        Engine.Step();
        Engine.Step();
        fight = World.Get<FightControl>("DataControl");
        fight.PlayerCombo = fight.EnemyBlockStatus;
        World.Punch(KeyCode.LeftArrow);
        Assert.Equal("HighScore: 6\n        Score: 3", World.Get<TextMeshProUGUI>("ScoreText").text);
    }

    [Fact]
    public void TestKeyTwoSetsTwoThirdsWithTheTiredLook()
    {
        var fight = World.StartFight(mode: 1);
        var enemy = World.Get<UnityArmatureComponent>("Enemy");

        Engine.Hold(KeyCode.F2, 0.1f);

        Assert.Equal((40, 40), (fight.PlayerHP, fight.EnemyHP));
        Assert.Equal("FightIdleTired1", enemy.animation.lastAnimationName);
        Assert.Equal("HeadInjured", enemy.armature.GetSlot("HeadInjured").displayName);
    }
}
