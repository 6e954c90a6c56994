/*
 * Runs a two-sided punching fight. Awake reads the mode and level from a scene object, and Start
 * sets HP, power and the enemy block stat. On every physics tick, FixedUpdate copies the latest
 * inputs from InputControl and resolves attacks. Damage lands through Invoke-delayed methods, so
 * HP changes half a WaitingTime after the input. PlayerIsAttack and EnemyIsAttack latch each side
 * until its input returns to 0, so a held input counts once. A rising player combo raises the
 * chance that the enemy fails to block.
 */
using UnityEngine;

public class FightControl : MonoBehaviour
{
    [Header("Game Mode Control")] 
    public GameObject DataControl;      // 입력 스크립트, 1) 버튼, 2) 버튼, 3) 카드 삽입, 어떠한 입력으로 하든 결과는 벨류로 들어온다. 
    public GameObject StartDataObj;     // 각 게임모드와 레벨번호를 받아온다.
    [Space(5f)]

    //각 배틀 당 레벨번호, HP, 이동, 위력 등이 설정됨 
    public int GameMode;
    public int LevelNumber;
    
    public int PlayerHPMax;
    public int PlayerHP; 
    public int PlayerInput; 
    public bool PlayerIsAttack; 
    public float PlayerCombo;
    public int PlayerPower;
    public int PlayerScore;
    public int EnemyHPMax;
    public int EnemyHP; 
    public int EnemyInput; 
    public bool EnemyIsAttack; 
    public int EnemyBlockStatus; 
    public bool EnemyBlockSuccess; 
    public bool EnemyBlockSuccessCheck; 
    public float RoundTimeCounting; 
    public int EnemyPower; 
    public int TestInput; 
    public float WaitingTime; 

    void Awake()
    {
        // Looked up by object name in Awake, which runs before Start, so GameMode and LevelNumber
        // are set before the stats below are chosen.
        this.StartDataObj = GameObject.Find("GameModeControl");
        this.GameMode = this.StartDataObj.GetComponent<GameStartData>().GameMode;
        this.LevelNumber = this.StartDataObj.GetComponent<GameStartData>().LevelNumber;        
    }


    void Start()
    {
        // Only mode 1 with levels 0 to 2 assigns stats here; any other mode or level keeps the
        // values set in the Inspector.
        if (GameMode == 1)
        {
            if (LevelNumber == 0)
            {
                this.PlayerHPMax = 60;
                this.PlayerPower = 3;
                this.EnemyHPMax = 60;
                this.EnemyPower = 3;
                this.EnemyBlockStatus = 10;
            }
            else if (LevelNumber == 1)
            {
                this.PlayerHPMax = 60;
                this.PlayerPower = 3;
                this.EnemyHPMax = 60;
                this.EnemyPower = 4;
                this.EnemyBlockStatus = 12;
            }
            else if (LevelNumber == 2)
            {
                this.PlayerHPMax = 60;
                this.PlayerPower = 2;
                this.EnemyHPMax = 60;
                this.EnemyPower = 5;
                this.EnemyBlockStatus = 12;
            }
        }
        // Current HP always starts at the maximum.
        this.PlayerHP = this.PlayerHPMax; 
        this.EnemyHP = this.EnemyHPMax; 
        this.PlayerIsAttack = false; 
        this.EnemyIsAttack = false; 
        this.EnemyBlockSuccess = true; 
        this.PlayerScore = 0; 
        this.PlayerCombo = 0f;
    }


    void FixedUpdate()
    {
        //InputControl에서 입력 넘겨받기
        this.PlayerInput = DataControl.GetComponent<InputControl>().PlayerInput; 
        this.EnemyInput = DataControl.GetComponent<InputControl>().EnemyInput; 
        this.TestInput = DataControl.GetComponent<InputControl>().TestInput;
        this.WaitingTime = DataControl.GetComponent<InputControl>().WaitingTime; 
        this.RoundTimeCounting = DataControl.GetComponent<InputControl>().RoundTimeCounting;


        if (TestInput == 1) 
        {
            this.EnemyHP = this.EnemyHPMax;
            this.PlayerHP = this.PlayerHPMax;
        }
        else if (TestInput == 2) 
        {
            // Integer division happens first: a max of 60 gives 60/3 = 20, then 2 × 20 = 40.
            this.EnemyHP = 2 * (this.EnemyHPMax / 3);
            this.PlayerHP = 2 * (this.PlayerHPMax / 3);
        }
        else if (TestInput == 3) 
        {
            this.EnemyHP = this.EnemyHPMax / 3;
            this.PlayerHP = this.PlayerHPMax / 3;
        }

        // The block roll is redone only while the round timer is nonzero; otherwise the last
        // result, which Start sets to true, is kept.
        if (RoundTimeCounting != 0) 
        {
            // Random.Range with ints excludes the max, so the roll is 1 to 99. With BlockStatus
            // 10: combo 0 gives 0, so every block succeeds; combo 5 gives 1000/15 ≈ 66.7, so
            // blocks succeed on rolls 67 to 99; combo 10 gives 100, so no block succeeds.
            if (((200f * this.PlayerCombo) / (this.PlayerCombo + this.EnemyBlockStatus)) < Random.Range(1, 100)) 
            {
                this.EnemyBlockSuccess = true;
            }
            else
            {
                this.EnemyBlockSuccess = false; 
            }
        }

        // A fight is resolved only while both sides have HP above zero.
        if (EnemyHP >0 && PlayerHP > 0)
        {
            //Player공격, Enemy공격, InnerClass Attack Define
            if ((PlayerInput == 2 && (EnemyInput == 0 || EnemyInput == 7 ||EnemyInput == 8)) ||
                 ( PlayerInput == 3 && (EnemyInput == 0 || EnemyInput == 5 || EnemyInput == 6))||
                 ( PlayerInput == 4 && (EnemyInput == 0 || EnemyInput == 1 || EnemyInput == 4)))
            {
                if (!PlayerIsAttack && PlayerInput != 0 && PlayerInput != 1)
                {
                    // This tick's block roll decides this punch; AnimationScript reads it too.
                    this.EnemyBlockSuccessCheck = this.EnemyBlockSuccess;
                    //방어 체크가 없으면 0.5 * WaitingTime 후에 피격 처리
                    if (!EnemyBlockSuccessCheck)
                    {
                        // Damage is applied later, so the HP shown this tick still lacks this
                        // punch.
                        Invoke("EnemyGotPunch", 0.5f * WaitingTime); 
                        if (this.GameMode == 2)
                        {
                            // 무한모드: 들어간 펀치의 데미지만큼 점수, 최고점수 저장
                            this.PlayerScore += this.PlayerPower;
                            // Score is counted when the punch is scheduled, not when EnemyGotPunch
                            // runs. PlayerPrefs.GetInt returns 0 for a missing key, so the first
                            // scoring punch sets a high score.
                            if (this.PlayerScore > PlayerPrefs.GetInt("HighScore"))
                            {
                                PlayerPrefs.SetInt("HighScore", this.PlayerScore);
                            }
                        }
                    }
                    // The combo grows on blocked punches too, which keeps raising the odds against
                    // the next enemy block.
                    this.PlayerCombo++; 
                    PlayerIsAttack = true;
                }
            }
            else if (!EnemyIsAttack && EnemyInput !=0)
            {
                // This branch is reached when the player's input is not a landing pair. Input 1 is
                // the player's block: enemy inputs 2 or 3 are blocked cleanly and add to the
                // combo, and any other enemy input costs 1 HP.
                if (PlayerInput == 1)
                {
                    if (EnemyInput == 2 || EnemyInput == 3) 
                    {
                        Invoke("PlayerBlockPerfect", 0.5f * WaitingTime);
                    }
                    else
                    {
                        Invoke("PlayerBlockHurt", 0.5f * WaitingTime);
                    }
                }
                else
                {
                    if (PlayerInput != 1) 
                    {
                        // An unblocked enemy punch removes EnemyPower HP and resets the combo, so
                        // the enemy's block odds go back to their base.
                        Invoke("PlayerGotPunch", 0.5f * WaitingTime);
                        this.PlayerCombo = 0; 
                    }
                }
                EnemyIsAttack = true;
            }


            // Releasing the input re-arms the side, so the next non-zero input can attack again.
            if (this.PlayerInput == 0 && this.PlayerIsAttack)
            {
                this.PlayerIsAttack = false;
            }
            if (this.EnemyInput == 0 && this.EnemyIsAttack)
            {
                this.EnemyIsAttack = false;
            }
        }
        // Only an exact 0 triggers this. A hit that goes straight past zero, such as 2 − 3 = −1,
        // does not. While HP stays at 0, each tick schedules another call.
        if (this.EnemyHP == 0)
        {
            //0.1초 후 GotPunch 호출
            Invoke("EnemyGotPunch", 0.1f);
        }
        if (this.PlayerHP == 0)
        {
            Invoke("PlayerGotPunch", 0.1f);
        }
    }
    void PlayerGotPunch()
    {
        // A hit at HP 0 still applies and drops HP below zero; once HP is negative, later delayed
        // hits are ignored.
        if (this.PlayerHP >= 0) 
        {
            this.PlayerHP = this.PlayerHP - this.EnemyPower; 
        }
    }
    void PlayerBlockPerfect()
    {
        if (this.PlayerHP >= 0) 
        {
            // A clean block adds to the combo instead of changing HP.
            this.PlayerCombo++;
        }
    }
    void PlayerBlockHurt()
    {
        if (this.PlayerHP >= 0) 
        {
            this.PlayerHP--;
        }
    }
    void EnemyGotPunch()
    {
        if (this.EnemyHP >= 0)
        {
            this.EnemyHP = this.EnemyHP - this.PlayerPower;
        }
    }
}
