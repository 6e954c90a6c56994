/*
 * Shows where the enemy's next attack will land by moving, turning, tinting and fading one target
 * icon each frame. Start reads the first attack code from InputControl and the game mode and level
 * from the GameStartData on the GameModeControl object. Update then reads both HP values from
 * FightControl, picks the sprite, and, while both fighters live, places the icon by the attack
 * code and sets its alpha from the round timer.
 */
using UnityEngine;
using TMPro;

public class TargetDisplayControl : MonoBehaviour
{
    /*
        1.TargetDisplayControl 메소드
            Start - 변수 선언, 변수 초기화
            Update - 지속적으로 타겟 위치, 투명도 업데이트
        2.변수
            EnemyHP : 적 HP 변수
            PlayerHP : 플레이어 HP 변수
            EnemyNextAttack : 적 다음 공격 방향 변수
            TargetTransparent : 투명도 변수
            RoundTimeCounting : 타겟 투명도 업데이트를 위한 변수
            RoundTimeMax : 최대 시간 동안 타겟 투명도 업데이트를 위한 변수
            DataControl : 데이터 컨트롤 게임오브젝트 변수
            TargetIcon : 타겟 게임오브젝트 변수
            Target : 일반모드일 때 스프라이트 변수
            Arrow : 튜토리얼 모드일 때 스프라이트 변수
            firstUpdate : bool형 변수
    */

    public int EnemyHP, PlayerHP, EnemyNextAttack;
    public byte TargetTransparent;
    public float RoundTimeCounting, RoundTimeMax;
    public GameObject DataControl, TargetIcon; 
    public Sprite Target, Arrow;
    public int GameMode;
    public int LevelNumber;
    private Vector3 targetPosition;
    private bool firstUpdate = true; // 한번만 실행하기 위한 변수


    private void Start(){
        EnemyNextAttack = DataControl.GetComponent<InputControl>().EnemyNextAttack;
        GameMode = GameObject.Find("GameModeControl").GetComponent<GameStartData>().GameMode;
        LevelNumber = GameObject.Find("GameModeControl").GetComponent<GameStartData>().LevelNumber;  
    }

    private void Update(){
        EnemyHP = DataControl.GetComponent<FightControl>().EnemyHP;
        PlayerHP = DataControl.GetComponent<FightControl>().PlayerHP;
        
        // Mode 1 with level 0 shows the Arrow sprite; every other mode and level pair shows
        // Target.
        if(GameMode == 1 && LevelNumber == 0){
            TargetIcon.GetComponent<SpriteRenderer>().sprite = Arrow;
        }
        else{
            TargetIcon.GetComponent<SpriteRenderer>().sprite = Target;
        }


        // The timer value read on the first frame becomes RoundTimeMax, the divisor for every
        // later fade step, so the ratio starts at 1.
        if(firstUpdate){
            RoundTimeCounting = DataControl.GetComponent<InputControl>().RoundTimeCounting;
            RoundTimeMax = DataControl.GetComponent<InputControl>().RoundTimeCounting;
            firstUpdate = false;
        }


        if(EnemyHP > 0 && PlayerHP > 0){    
            EnemyNextAttack = DataControl.GetComponent<InputControl>().EnemyNextAttack;
            RoundTimeCounting = DataControl.GetComponent<InputControl>().RoundTimeCounting;
            // Alpha is 255 minus ratio times 245. A ratio of 1 gives 10, a ratio of 0.5 gives
            // 132.5, cut to 132 by the cast, and a ratio of 0 gives 255. The icon therefore grows
            // more opaque as RoundTimeCounting falls.
            TargetTransparent = (byte)(255-(RoundTimeCounting/RoundTimeMax)*245);
            // Attack codes come in pairs that share one placement: 1 and 4 are low, 5 and 6 upper
            // right, 7 and 8 upper left, and 2 and 3 centre.
            if(EnemyNextAttack == 1 || EnemyNextAttack == 4){
                TargetIcon.GetComponent<SpriteRenderer>().enabled = true;
                TargetIcon.transform.position = new Vector3(-0.29f, -3.32f, 1);
                TargetIcon.transform.localScale = new Vector3(2.2f, 2.2f, 1);
                TargetIcon.transform.rotation = Quaternion.Euler(0,0,180);
                TargetIcon.GetComponent<SpriteRenderer>().color = new Color32(231, 103, 103 , TargetTransparent);
            }
            else if(EnemyNextAttack == 5 || EnemyNextAttack == 6){
                TargetIcon.GetComponent<SpriteRenderer>().enabled = true;
                TargetIcon.transform.position = new Vector3(1.20f, 2.02f, 1);
                TargetIcon.transform.localScale = new Vector3(2.2f, 2.2f, 1);
                TargetIcon.transform.rotation = Quaternion.Euler(0,0,-90);
                TargetIcon.GetComponent<SpriteRenderer>().color = new Color32(231, 103, 103 , TargetTransparent);
            }
            else if(EnemyNextAttack == 7 || EnemyNextAttack == 8){
                TargetIcon.GetComponent<SpriteRenderer>().enabled = true;
                TargetIcon.transform.position = new Vector3(-1.77f, 2.02f, 1);
                TargetIcon.transform.localScale = new Vector3(2.2f, 2.2f, 1);
                TargetIcon.transform.rotation = Quaternion.Euler(0,0,90);
                TargetIcon.GetComponent<SpriteRenderer>().color = new Color32(231, 103, 103 , TargetTransparent);
            }
            else if(EnemyNextAttack == 2 || EnemyNextAttack == 3){
                // Only the centre pair uses the larger 2.5 scale and a blue tint instead of red.
                TargetIcon.GetComponent<SpriteRenderer>().enabled = true;
                TargetIcon.transform.position = new Vector3(-0.20f, -0.24f, 1);
                TargetIcon.transform.localScale = new Vector3(2.5f, 2.5f, 1);
                TargetIcon.transform.rotation = Quaternion.Euler(0,0,0);
                TargetIcon.GetComponent<SpriteRenderer>().color = new Color32(50, 50, 164 , TargetTransparent);
            }
            else if(EnemyNextAttack == 0){
                // Code 0 hides the icon. Codes outside those listed leave its last state
                // unchanged.
                TargetIcon.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if(EnemyHP <= 0 || PlayerHP <=0){
            // Once either HP reaches zero or below, the icon is hidden for the rest of the fight.
            TargetIcon.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
