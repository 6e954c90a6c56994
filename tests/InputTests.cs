/*
 * Checks InputControl through real frames: the enemy's countdown, its attack for WaitingTime, the
 * fresh draw after it, and that each key gives its input only while held.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
    [Fact]
    public void EnemyAttacksWhenTheCountRunsOutThenDrawsAgain()
    {
        World.StartFight(mode: 1);
        var input = World.Get<InputControl>("DataControl");
        int attack = input.EnemyNextAttack;
        Assert.InRange(attack, 1, 8);
        Assert.Equal(0, input.EnemyInput);

        // Running just past the count makes it reach 0 and start the attack.
        Engine.Run(input.RoundTimeCounting + 0.05f);
        Assert.Equal((attack, 0f), (input.EnemyInput, input.RoundTimeCounting));
        // Stops 0.1 s before the attack's end is due, so the attack still holds.
        Engine.Run(input.WaitingTime - 0.1f);
        Assert.Equal((attack, 0f), (input.EnemyInput, input.RoundTimeCounting));

        Engine.Run(0.1f);
        Assert.Equal(0, input.EnemyInput);
        Assert.InRange(input.EnemyNextAttack, 1, 8);
        // The range allows for frames that already counted down after the reset.
        Assert.InRange(input.RoundTimeCounting, input.RoundTime - 0.1f, input.RoundTime);
    }

    [Fact]
    public void HeldKeysGiveTheirInputUntilReleased()
    {
        World.StartFight(mode: 1);
        var input = World.Get<InputControl>("DataControl");
        var keys = new[] { (KeyCode.Space, 1, 0), (KeyCode.LeftArrow, 2, 0), (KeyCode.RightArrow, 3, 0), (KeyCode.DownArrow, 4, 0),
            (KeyCode.F1, 0, 1), (KeyCode.F2, 0, 2), (KeyCode.F3, 0, 3) };
        foreach (var (key, player, test) in keys)
        {
            // One deltaTime is exactly one step, so the key is held for a single frame.
            Engine.Hold(key, Time.deltaTime);
            Assert.Equal((player, test), (input.PlayerInput, input.TestInput));
            Engine.Step();
            Assert.Equal((0, 0), (input.PlayerInput, input.TestInput));
        }
    }
}
