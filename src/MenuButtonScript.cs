using UnityEngine;

/// <summary>
/// Holds the level and outfit picked in the menu, which GameStartData reads every frame.
/// </summary>
public class MenuButtonScript : MonoBehaviour
{
    public int LevelNumber;
    public int ClothesNumber;

    public void Level(int LevelButton)
    {
        LevelNumber = LevelButton;
    }

    public void Clothes(int ClothesButton)
    {
        ClothesNumber = ClothesButton;
    }
}
