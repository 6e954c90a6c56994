/*
 * Builds the Menu and Fight worlds as actions that Engine.Load calls by name, so Register must run
 * before the first Load. Each builder creates named objects, which scripts and Program look up by
 * name, adds components and sets the fields a scene file would hold. AddComponent appends each
 * script to the engine's list, so the order here is the order in which scripts get Awake, Start,
 * FixedUpdate and Update.
 */
using DragonBones;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the two scenes: their objects, components and inspector values, as Unity
/// would load them. Sprites and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Loading a name not registered here throws from the dictionary lookup.
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Fight"] = Fight;
    }

    static void Menu()
    {
        new GameObject("GameModeControl").AddComponent<GameStartData>();
        new GameObject("ModeSetting").AddComponent<ModeScript>();
        new GameObject("ButtonManager").AddComponent<MenuButtonScript>();
    }

    // Input and rules first, so the visuals read this frame's values.
    static void Fight()
    {
        // One object carries both InputControl and FightControl; other scripts reach it through
        // their DataControl fields.
        var data = new GameObject("DataControl");
        var input = data.AddComponent<InputControl>();
        // The enemy's count starts at 2 seconds and each attack lasts 1 second.
        input.WaitingTime = 1f;
        input.RoundTime = 2f;
        var fight = data.AddComponent<FightControl>();
        fight.DataControl = data;
        fight.PlayerHPMax = 60;
        fight.PlayerPower = 3;
        fight.EnemyHPMax = 60;
        fight.EnemyPower = 3;
        fight.EnemyBlockStatus = 10;

        var player = new GameObject("Player");
        player.AddComponent<UnityArmatureComponent>();
        player.transform.position = new Vector3(0, -1, -5);
        var enemy = new GameObject("Enemy");
        enemy.AddComponent<UnityArmatureComponent>();
        var camera = new GameObject("PlayerCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        var hitEffect = new GameObject("HitEffectObj").AddComponent<RawImage>();
        // Both hit overlays start off, so show prints "off" until a script enables them.
        hitEffect.enabled = false;
        var hitEffect2 = new GameObject("HitEffectObj2");
        hitEffect2.AddComponent<SpriteRenderer>().enabled = false;

        var animationObj = new GameObject("AnimationScript");
        animationObj.AddComponent<AudioSource>();
        var animation = animationObj.AddComponent<AnimationScript>();
        animation.Player = player;
        animation.Enemy = enemy;
        animation.PlayerCamera = camera;
        animation.DataControl = data;
        animation.HitEffectObj = hitEffect;
        animation.HitEffectObj2 = hitEffect2;
        animation.Speed = 5f;
        // Each public AudioClip field gets a blank clip named after the field, so the sounds line
        // prints field names.
        foreach (var field in typeof(AnimationScript).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(animation, new AudioClip { name = field.Name });
            }
        }

        var bar = new GameObject("EnemyBar").AddComponent<EnemyBar>();
        bar.DataControl = data;
        bar.BlackBarEnemy = Bar("BlackBarEnemy");
        bar.HealthBarEnemy = Bar("HealthBarEnemy");
        bar.HurtEnemy = Bar("HurtEnemy");

        var combo = new GameObject("ComboScoreScript").AddComponent<ComboScoreScript>();
        combo.GameDataObj = data;
        combo.ComboText = new GameObject("ComboText").AddComponent<TextMeshProUGUI>();
        combo.ScoreText = new GameObject("ScoreText").AddComponent<TextMeshProUGUI>();

        var target = new GameObject("TargetDisplayControl").AddComponent<TargetDisplayControl>();
        target.DataControl = data;
        target.TargetIcon = new GameObject("TargetIcon");
        target.TargetIcon.AddComponent<SpriteRenderer>();
        target.Target = new Sprite { name = "Target" };
        target.Arrow = new Sprite { name = "Arrow" };

        var moving = new GameObject("FakeMovingScript").AddComponent<FakeMovingScript>();
        moving.DataControl = data;
        moving.BoxingRing = new GameObject("BoxingRing");
        moving.BackGroundLight = new GameObject("BackGroundLight");
        moving.BackGroundLight.transform.position = new Vector3(0, 5, 10);

        // Its Awake finds GameModeControl; Load runs Awake only after the whole builder has
        // finished, so creation order here does not matter for that lookup.
        new GameObject("CanvasControl").AddComponent<NextLevelButtonScript>();
        new GameObject("UnlockClothesText").AddComponent<TextMeshProUGUI>().text = "New outfit unlocked!";
    }

    /// <summary>
    /// Every bar starts 400 wide and 30 high; show prints the width of two of them.
    /// </summary>
    static RectTransform Bar(string name)
    {
        var rect = new GameObject(name).AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(400, 30);
        return rect;
    }
}
