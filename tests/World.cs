using UnityEngine;
using Xunit;

// The engine's world is static: one test at a time, each from an empty world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    /// <summary>A fresh world where the menu's buttons start a fight, as a player clicks them.</summary>
    public static FightControl StartFight(int mode, int level = 0, int clothes = 0)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Menu");
        Click("ButtonManager", "Level", level);
        Click("ButtonManager", "Clothes", clothes);
        Click("ModeSetting", "Mode", mode);
        Engine.Step(); // Fight loads at the end of this frame
        Engine.Step(); // and starts on this one
        return Get<FightControl>("DataControl");
    }

    public static void Click(string objectName, string method, object value = null)
    {
        GameObject.Find(objectName).SendMessage(method, value);
    }

    public static T Get<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    /// <summary>Runs through the enemy's next attack, drawn as the given one, and its end.</summary>
    public static void EnemyAttacks(int attack, bool guard = false)
    {
        var input = Get<InputControl>("DataControl");
        input.EnemyNextAttack = attack;
        float seconds = input.RoundTimeCounting + input.WaitingTime + 0.1f;
        if (guard)
        {
            Engine.Hold(KeyCode.Space, seconds);
        }
        else
        {
            Engine.Run(seconds);
        }
    }

    /// <summary>One punch: the key for a few frames, then a frame with no key.</summary>
    public static void Punch(KeyCode key)
    {
        Engine.Hold(key, 0.1f);
        Engine.Step();
    }
}
