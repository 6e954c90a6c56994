using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine;

public class GameStartData : MonoBehaviour
{
    /*
        1.GameStartData 메소드
            Awake - 게임모드, 레벨, 옷 번호를 가진 GameModeControl 오브젝트를 유지되게 하는 메소드
            Start - 하이스코어와 딱 한번만 실행하는 bool 변수 초기화 
            Update - 해금 텍스트를 한번 지움, 레벨 옷을 찾고 변수에 넣음, 게임모드컨트롤러를 찾아 변수에 넣음, 게임플레이버튼 누를 시 Fight씬으로 넘어가게 하고 
                    변수에 데이터를 넣음
            UnlockTextInEndless - 무한모드에서 다음 옷 해금 텍스트를 지우는 메소드
    */
    public GameObject GameModeObj, LevelClothesObj, GameDataObj, CanvasNextLevelButton;
    public int GameMode, LevelNumber, ClothesNumber;
    public int PlayerScore, PlayerHighScore, LevelUnlockStatus;
    private static GameStartData instance;
    public GameObject UnlockClothesTextObj;
    public bool UnlockClothesTextBool;
    
    

    /// <summary>
    /// The first instance survives scene loads. Duplicates brought in by reloaded scenes destroy
    /// their whole GameObject, so mode, level and outfit stay on the first one.
    /// </summary>
    private void Awake(){
    Screen.SetResolution(1366,768,false);

        if(instance == null){
            instance = this;
            DontDestroyOnLoad(this);
        }
        else{
            if(this != instance){
                Destroy(this.gameObject);
            }
        }
    }

    private void Start(){
        Screen.SetResolution(1366,768,false);
        // This is 0 if no high score has been saved yet.
        PlayerHighScore = PlayerPrefs.GetInt("HighScore");
        UnlockClothesTextBool = true;
    }

    private void Update(){
        
        PlayerHighScore = PlayerPrefs.GetInt("HighScore");
        LevelUnlockStatus = PlayerPrefs.GetInt("LevelUnlockStatus");

        GameModeObj = GameObject.Find("ModeSetting");
        UnlockClothesTextObj = GameObject.Find("UnlockClothesText");

        // The text is cleared only the first time the object is found during this instance's
        // lifetime.
        if(UnlockClothesTextObj && UnlockClothesTextBool){
            UnlockClothesTextObj.GetComponent<TextMeshProUGUI>().text = "";
            UnlockClothesTextBool = false;
        }

        if(GameModeObj)
        {
            GameMode = GameModeObj.GetComponent<ModeScript>().GameMode;
            // Mode 0 means no mode has been picked yet. Any other value starts the Fight scene.
            if(GameMode != 0){
                SceneManager.LoadScene("Fight");
            }
        }

        LevelClothesObj = GameObject.Find("ButtonManager");
        if(LevelClothesObj){
            LevelNumber = LevelClothesObj.GetComponent<MenuButtonScript>().LevelNumber;
            ClothesNumber = LevelClothesObj.GetComponent<MenuButtonScript>().ClothesNumber;
        }

        // This is read after ButtonManager, so within the same frame CanvasControl's values win.
        CanvasNextLevelButton = GameObject.Find("CanvasControl");
        if(CanvasNextLevelButton){
            GameMode = CanvasNextLevelButton.GetComponent<NextLevelButtonScript>().GameMode;
            LevelNumber = CanvasNextLevelButton.GetComponent<NextLevelButtonScript>().LevelNumber;
            ClothesNumber = CanvasNextLevelButton.GetComponent<NextLevelButtonScript>().ClothesNumber;
        }
    }

    /// <summary>
    /// This needs UnlockClothesText to have been found by an earlier Update.
    /// </summary>
    public void UnlockTextInEndless(){
        UnlockClothesTextObj.GetComponent<TextMeshProUGUI>().text = "";
    }
}
