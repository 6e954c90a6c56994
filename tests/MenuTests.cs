/*
 * Checks that the choices clicked in the menu reach the fight and the kept start data.
 * World.StartFight resets the engine, clicks the level, clothes and mode buttons, then steps two
 * frames. The tests then read GameStartData on GameModeControl and FightControl on DataControl.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuButtonsStartTheFightThatWasPicked()
    {
        var fight = World.StartFight(mode: 1, level: 2, clothes: 1);

        var start = World.Get<GameStartData>("GameModeControl");
        Assert.Equal("Fight", Engine.Scene);
        Assert.Equal((1, 2, 1), (start.GameMode, start.LevelNumber, start.ClothesNumber));
        // These are the powers the fight reports for level 2. The next test expects enemy power 4
        // at level 1.
        Assert.Equal((2, 5), (fight.PlayerPower, fight.EnemyPower));
        Assert.Equal("", World.Get<TextMeshProUGUI>("UnlockClothesText").text);

        // Back in the menu, the scene's own GameStartData gives way to the kept one.
        SceneManager.LoadScene("Menu");
        // One frame lets the scene load finish before the lookup, as in World.StartFight.
        Engine.Step();
        Assert.Same(start, World.Get<GameStartData>("GameModeControl"));
        // Destroying the kept object leaves no GameModeControl behind, which proves the menu
        // scene's own copy is gone.
        Object.Destroy(start.gameObject);
        Assert.Null(GameObject.Find("GameModeControl"));
    }

    [Fact]
    public void NextLevelButtonStartsTheFightOneLevelUp()
    {
        World.StartFight(mode: 1, level: 0, clothes: 2);

        World.Click("CanvasControl", "NextLevel");
        // Two frames as in World.StartFight: the fight loads at the end of the first and starts on
        // the second.
        Engine.Step();
        Engine.Step();

        var start = World.Get<GameStartData>("GameModeControl");
        var fight = World.Get<FightControl>("DataControl");
        Assert.Equal((1, 1, 2), (start.GameMode, start.LevelNumber, start.ClothesNumber));
        // Level 0 plus one gives level 1 in both the start data and the fight.
        Assert.Equal((1, 4), (fight.LevelNumber, fight.EnemyPower));
        // The unlock text is cleared only the first time; the endless button clears it.
        var unlock = World.Get<TextMeshProUGUI>("UnlockClothesText");
        Assert.NotEqual("", unlock.text);
        World.Click("GameModeControl", "UnlockTextInEndless");
        Assert.Equal("", unlock.text);
    }
}
