using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Takes mode, level and outfit from GameModeControl as the Fight scene loads, since GameStartData
/// copies them back every frame; the next-level button raises the level and loads Fight again.
/// </summary>
public class NextLevelButtonScript : MonoBehaviour
{
    public int GameMode, LevelNumber, ClothesNumber;

    void Awake()
    {
        GameStartData StartData = GameObject.Find("GameModeControl").GetComponent<GameStartData>();
        GameMode = StartData.GameMode;
        LevelNumber = StartData.LevelNumber;
        ClothesNumber = StartData.ClothesNumber;
    }

    public void NextLevel()
    {
        LevelNumber++;
        SceneManager.LoadScene("Fight");
    }
}
