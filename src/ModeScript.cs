using UnityEngine;

/// <summary>
/// Holds the game mode picked in the menu; GameStartData loads Fight once it is not 0.
/// </summary>
public class ModeScript : MonoBehaviour
{
    public int GameMode;

    public void Mode(int ModeButton)
    {
        GameMode = ModeButton;
    }
}
