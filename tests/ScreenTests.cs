/*
 * Drives a started fight frame by frame and checks what the screen shows. It covers player
 * animations, sounds, the enemy outfit, the health and hurt bars, the HUD text, the attack marker
 * and the ring's drift. Each test builds its fight through World.StartFight. Each then pokes
 * InputControl or FightControl fields directly instead of waiting for random draws.
 */
using System.Linq;
using DragonBones;
using TMPro;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void HitsAndTheKnockdownPlayTheirClipsAndSounds()
    {
        var fight = World.StartFight(mode: 1);
        var input = World.Get<InputControl>("DataControl");
        var sounds = World.Get<AudioSource>("AnimationScript").PlayedClips;

        input.EnemyNextAttack = 3;
        // Running 0.3 s past the round time lets attack 3 land unguarded, so the player plays
        // GotHit and only the punch sound has played.
        Engine.Run(input.RoundTimeCounting + 0.3f);
        Assert.Equal("GotHit", World.Get<UnityArmatureComponent>("Player").animation.lastAnimationName);
        Assert.Equal(new[] { "PlayergotPunchSound" }, sounds);

        fight.EnemyHP = 0;
        Engine.Run(3f);
        Assert.Equal("FightDown", World.Get<UnityArmatureComponent>("Enemy").animation.lastAnimationName);
        // Three seconds of knockdown frames still ring the end bell exactly once.
        Assert.Equal(1, sounds.Count(s => s == "EndBell"));
    }

    [Fact]
    public void OutfitFromTheMenuAndTheClothesButton()
    {
        World.StartFight(mode: 1, clothes: 2);
        var armature = World.Get<UnityArmatureComponent>("Enemy").armature;
        Assert.Equal(("Bikini", "BackHairShort"), (armature.GetSlot("Bra").displayName, armature.GetSlot("BackHair").displayName));

        // Clothes index 0 switches the enemy from the menu's outfit 2 to the tank top and long
        // back hair.
        World.Click("AnimationScript", "Clothes", 0);
        Engine.Step();
        Assert.Equal(("TankTop", "BackHairLong"), (armature.GetSlot("Bra").displayName, armature.GetSlot("BackHair").displayName));
    }

    [Fact]
    public void HealthBarShrinksToTheHPShareAndTheHurtBarTrails()
    {
        var fight = World.StartFight(mode: 1);
        var health = World.Get<RectTransform>("HealthBarEnemy");
        var hurt = World.Get<RectTransform>("HurtEnemy");
        float full = health.sizeDelta.x;

        fight.EnemyHP = 45;
        Engine.Step();
        // 45 HP drawn as three quarters of the full width implies a maximum of 60 HP.
        Assert.Equal(full * 0.75f, health.sizeDelta.x, 3);
        // After one frame the hurt bar has moved only 3 units from full. It reaches the health
        // bar's width within a second.
        Assert.Equal(full - 3f, hurt.sizeDelta.x, 3);
        Engine.Run(1f);
        Assert.Equal(health.sizeDelta.x, hurt.sizeDelta.x);
    }

    [Fact]
    public void HudShowsLevelComboAndInEndlessTheScore()
    {
        World.StartFight(mode: 1);
        Assert.Equal("Level: 1\nCombo: 0", World.Get<TextMeshProUGUI>("ComboText").text);
        Assert.False(World.Get<TextMeshProUGUI>("ScoreText").enabled);

        World.StartFight(mode: 2);
        Assert.Equal("Level: Endless\nCombo: 0", World.Get<TextMeshProUGUI>("ComboText").text);
        Assert.True(World.Get<TextMeshProUGUI>("ScoreText").enabled);
    }

    [Fact]
    public void MarkerShowsWhereTheNextAttackLands()
    {
        var fight = World.StartFight(mode: 1, level: 1);
        var input = World.Get<InputControl>("DataControl");
        var marker = World.Get<SpriteRenderer>("TargetIcon");
        // Each entry holds an attack number, the marker's x and y, and its red channel on a 0 to
        // 255 scale. Attacks 2 and 3 share the middle spot with red 50.
        var places = new[] { (1, -0.29f, -3.32f, 231), (4, -0.29f, -3.32f, 231), (5, 1.20f, 2.02f, 231), (6, 1.20f, 2.02f, 231),
            (7, -1.77f, 2.02f, 231), (8, -1.77f, 2.02f, 231), (2, -0.20f, -0.24f, 50), (3, -0.20f, -0.24f, 50) };
        foreach (var (attack, x, y, red) in places)
        {
            input.EnemyNextAttack = attack;
            Engine.Step();
            Assert.True(marker.enabled);
            Assert.Equal(new Vector3(x, y, 1), marker.transform.position);
            Assert.Equal(red / 255f, marker.color.r, 3);
        }
        Assert.Equal("Target", marker.sprite.name);
        float alpha = marker.color.a;
        Engine.Run(1f);
        // The marker's alpha rises over time.
        Assert.True(marker.color.a > alpha);

        // Attack 0 hides the marker, and so does a player at 0 HP even with an attack set.
        input.EnemyNextAttack = 0;
        Engine.Step();
        Assert.False(marker.enabled);
        input.EnemyNextAttack = 1;
        fight.PlayerHP = 0;
        Engine.Step();
        Assert.False(marker.enabled);

        // At level 0 the marker uses the Arrow sprite instead of Target.
        World.StartFight(mode: 1, level: 0);
        Assert.Equal("Arrow", World.Get<SpriteRenderer>("TargetIcon").sprite.name);
    }

    [Fact]
    public void RingDriftsUntilTheKnockdown()
    {
        var fight = World.StartFight(mode: 1);
        var ring = GameObject.Find("BoxingRing").transform;

        var before = ring.position;
        Engine.Run(0.5f);
        Assert.NotEqual(before, ring.position);

        // The knockdown stops the ring's drift from the very next frame.
        fight.EnemyHP = 0;
        Engine.Step();
        var stopped = ring.position;
        Engine.Run(0.5f);
        Assert.Equal(stopped, ring.position);
    }
}
