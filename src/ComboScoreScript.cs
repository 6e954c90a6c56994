/*
 * Shows the level, combo and endless-mode score each frame. It reads mode and level from
 * GameStartData on the GameModeControl object, and combo and score from FightControl on
 * GameDataObj. Mode 1 shows level and combo, mode 2 also shows score and the stored high score,
 * and any other mode hides both texts.
 */
using UnityEngine;
using TMPro;

public class ComboScoreScript : MonoBehaviour
{

    public TextMeshProUGUI ComboText; //Level + Combo
    public TextMeshProUGUI ScoreText; //HighScore + Score

    public GameObject GameModeObj;
    public GameObject GameDataObj;

    public int GameMode;

    public int LevelNumber;
    public string LevelString;
    /// <summary>
    /// Latch that builds the level label only once; only Start sets it back to true.
    /// </summary>
    public bool LevelStringBool;

    public float PlayerCombo;
    public int PlayerScore;
    public int PlayerHighScore;

    // Start is called before the first frame update
    void Start()
    {
        LevelStringBool = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up by name every frame; if the object is missing, the last GameMode and
        // LevelNumber stay in use.
        GameModeObj = GameObject.Find("GameModeControl");

        if(GameModeObj)
        {
            GameMode = GameModeObj.GetComponent<GameStartData>().GameMode;
            LevelNumber = GameModeObj.GetComponent<GameStartData>().LevelNumber;
        }

        PlayerCombo = GameDataObj.GetComponent<FightControl>().PlayerCombo;
        PlayerScore = GameDataObj.GetComponent<FightControl>().PlayerScore;

        if(GameMode == 1 && LevelStringBool)
        {
            // LevelNumber counts from zero here, so 0 shows as level 1.
            LevelString = (LevelNumber+1).ToString();
            LevelStringBool = false;
        }

        else if(GameMode == 2 && LevelStringBool)
        {
            LevelString = "Endless";
            LevelStringBool = false;
        }

        if(GameMode == 1 || GameMode == 2)
        {
            ComboText.enabled = true;
            ComboText.text = "Level: " + LevelString + "\nCombo: " + PlayerCombo.ToString();
        }
        else
        {
            ComboText.enabled = false;
        }

        if(GameMode == 2)
        {
            ScoreText.enabled = true;
            // PlayerPrefs.GetInt returns 0 while no HighScore key has been stored.
            ScoreText.text = "HighScore: " + PlayerPrefs.GetInt("HighScore").ToString() + "\n        Score: " + PlayerScore.ToString();
        }
        else
        {
            ScoreText.enabled = false;
        }

    }
}
