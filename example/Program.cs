/*
 * Drives the game from standard input: Main registers the scene builders, loads Menu, then splits
 * each line into words and hands them to Command until input ends. Command picks an action by the
 * first word and takes the rest as its arguments: a message sent to a named object, a key held
 * over frames, plain frames run, a reseeded draw, or a printout. Show finds objects by the names
 * the scene builders gave them and prints their state, then empties the recorded sound list so
 * each printout lists only new sounds. An exception from a command, or from a script it runs, is
 * printed with its line and the loop goes on.
 */
using System;
using DragonBones;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads Menu, reads commands from standard input, runs frames and prints what
/// the screen would show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops runs of spaces, so a blank line gives no words at all.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                // A bad number or a script's error is reported, as Unity logs it, and play goes on.
                Console.WriteLine($"{line}: {e.GetType().Name}: {e.Message}");
            }
        }
    }

    static void Command(string[] words)
    {
        // No words maps to the empty case, which does nothing.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "click":
                var target = GameObject.Find(words[1]);
                if (!target)
                {
                    Console.WriteLine($"no object named {words[1]}");
                    break;
                }
                // The optional fourth word becomes an int argument, else null is passed; for
                // example "click ButtonManager Level 2" calls Level(2).
                target.SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
                break;
            case "hold":
                // TryParse also accepts a number such as "9", which IsDefined then rejects.
                if (!Enum.TryParse(words[1], out KeyCode key) || !Enum.IsDefined(key))
                {
                    Console.WriteLine($"unknown key {words[1]}");
                    break;
                }
                Engine.Hold(key, float.Parse(words[2]));
                break;
            case "wait":
                // Seconds become frames of 0.02 each: "wait 1" runs 50.
                Engine.Run(float.Parse(words[1]));
                break;
            case "seed":
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine($"unknown command {words[0]}");
                break;
        }
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    static void Show()
    {
        var start = Find<GameStartData>("GameModeControl");
        Console.WriteLine($"scene {Engine.Scene}: mode {start.GameMode}, level {start.LevelNumber}, outfit {start.ClothesNumber}");
        var fight = Find<FightControl>("DataControl");
        // Menu has no DataControl, so there only the first line prints.
        if (!fight)
        {
            return;
        }
        Console.WriteLine($"player HP {fight.PlayerHP}, enemy HP {fight.EnemyHP}, combo {fight.PlayerCombo}");
        foreach (var name in new[] { "ComboText", "ScoreText" })
        {
            var text = Find<TextMeshProUGUI>(name);
            if (text.enabled)
            {
                Console.WriteLine($"{name}: {text.text.Replace("\n", " / ")}");
            }
        }
        var enemy = Find<UnityArmatureComponent>("Enemy");
        Console.WriteLine($"enemy clip {enemy.animation.lastAnimationName}, player clip {Find<UnityArmatureComponent>("Player").animation.lastAnimationName}");
        // A slot whose display was never set prints a blank name.
        Console.WriteLine("enemy displays: " + string.Join(", ", Array.ConvertAll(new[] { "Bra", "BackHair", "HeadInjured", "TorsoInjured" },
            slot => $"{slot} {enemy.armature.GetSlot(slot).displayName}")));
        var marker = Find<SpriteRenderer>("TargetIcon");
        Console.WriteLine(marker.enabled ? $"marker: {marker.sprite?.name} at {marker.transform.position}, {marker.color}" : "marker: hidden");
        Console.WriteLine($"health bar {Find<RectTransform>("HealthBarEnemy").sizeDelta.x:F1}, hurt bar {Find<RectTransform>("HurtEnemy").sizeDelta.x:F1}");
        var playerHit = Find<RawImage>("HitEffectObj");
        var enemyHit = Find<SpriteRenderer>("HitEffectObj2");
        Console.WriteLine($"player hit overlay {(playerHit.enabled ? playerHit.color.ToString() : "off")}, enemy hit overlay {(enemyHit.enabled ? "at " + enemyHit.transform.position : "off")}");
        Console.WriteLine($"camera {GameObject.Find("PlayerCamera").transform.position}, ring {GameObject.Find("BoxingRing").transform.position}");
        var sounds = Find<AudioSource>("AnimationScript").PlayedClips;
        Console.WriteLine("sounds: " + string.Join(", ", sounds));
        sounds.Clear();
        Console.WriteLine($"unlock text: \"{Find<TextMeshProUGUI>("UnlockClothesText").text}\"");
    }
}
