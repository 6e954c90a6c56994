/*
 * Drives the fight scene's visuals and sounds from fight state that lives elsewhere. Every physics
 * step, FixedUpdate copies HP, inputs and the enemy's block result from the FightControl and
 * InputControl components on DataControl. It then plays DragonBones animations, sways the camera,
 * swaps the enemy's costume and injury slots, and resolves at most one exchange per input. Sounds
 * and hit effects run 0.2 s later through Invoke callbacks, which read whatever fields the latest
 * step left behind. Latches (EnemyIsAttack, PlayerIsAttack, PlayerDrunk, EnemyIsDown,
 * PlayerIsDown, BellRing) stop each action from repeating while an input is held.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class AnimationScript : MonoBehaviour
{
    /// <summary>
    /// Suffix appended to "FightIdle" to pick the idle animation: "", "Tired1" or "Tired2". The
    /// armature therefore needs FightIdle, FightIdleTired1 and FightIdleTired2.
    /// </summary>
    public string Hurt = "";

    //Player Assigns
    public GameObject Player;
    public GameObject Enemy;
    public GameObject PlayerCamera;

    public GameObject DataControl;
    public GameObject StartDataObj;

    public RawImage HitEffectObj;
    public GameObject HitEffectObj2;

    /// <summary>
    /// Pulsing alpha recomputed every step in FixedUpdate and read by the hit callbacks; it swings
    /// between 50 and 100, and is 75 when Time.time is 0.
    /// </summary>
    public byte HitTransparent;

    public int ClothesNumber;
    public int GameMode;

    /// <summary>
    /// Resting positions captured in Start. The fight loop eases the player and enemy back toward
    /// these, and the test reset snaps the camera and player straight to them.
    /// </summary>
    private Vector3 CameraPosition;
    private Vector3 gloves;

    private Vector3 EnemyPosition;

    public float Speed;

    public int TestStatus;
    public int PlayerInput;
    /// <summary>
    /// Which low punch was thrown, 1 for left or 2 for right. It is set before EnemyGotPunch runs
    /// so that callback can place the hit spark.
    /// </summary>
    public int PlayerBellyPunch;
    public int EnemyInput;

    public bool EnemyBlockSuccessCheck;

    public int PlayerHPCheck;
    public int EnemyHPCheck;
    public int EnemyHPMax;
    /// <summary>
    /// One tenth of EnemyHPMax by integer division, used as the step size for injury stages. With a
    /// max below 10 it is 0, so every injury threshold is met from the start.
    /// </summary>
    public int EnemyHPHurt;

    public bool PlayerIsAttack;
    public bool PlayerDrunk;
    public bool EnemyIsAttack;
    public bool EnemyIsDown;
    public bool PlayerIsDown;
    public bool BellRing;

    /// <summary>
    /// Counts of landed head and body punches; each is compared with EnemyHPHurt and twice it to
    /// pick an injury sprite stage.
    /// </summary>
    public int InjuredHead;
    public int InjuredBody;

    public AudioClip PlayergotPunchSound;
    public AudioClip PlayergotBlockSound;
    public AudioClip EnemygotPunchSound;
    public AudioClip EnemyOuchSound1;
    public AudioClip EnemyOuchSound2;
    public AudioClip EnemyOuchSound3;
    public int EnemyOuchNumber;
    public AudioClip EnemygotBlockSound;
    public AudioClip EndBell;

    AudioSource audioSource;

    void Awake()
    {
        // GameObject.Find returns null when no object has this name, and the GetComponent call
        // then throws, so GameModeControl must already exist when this scene loads.
        StartDataObj = GameObject.Find("GameModeControl");
        ClothesNumber = StartDataObj.GetComponent<GameStartData>().ClothesNumber;
    }
    void Start()
    {
        //Positions
        CameraPosition = PlayerCamera.transform.position;
        gloves = Player.transform.position;
        EnemyPosition = Enemy.transform.position;

        Player.GetComponent<UnityArmatureComponent>().animation.Play("PlayerStart", 1);
        PlayerInput = DataControl.GetComponent<InputControl>().PlayerInput;
        PlayerHPCheck = DataControl.GetComponent<FightControl>().PlayerHP;

        Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightStart", 1);
        EnemyInput = DataControl.GetComponent<InputControl>().EnemyInput;
        EnemyHPCheck = DataControl.GetComponent<FightControl>().EnemyHP;
        EnemyHPMax = DataControl.GetComponent<FightControl>().EnemyHPMax;
        // For example, EnemyHPMax 95 gives 9.
        EnemyHPHurt = EnemyHPMax / 10;
        EnemyBlockSuccessCheck = DataControl.GetComponent<FightControl>().EnemyBlockSuccessCheck;

        PlayerDrunk = false;
        EnemyIsDown = false;
        PlayerIsDown = false;

        InjuredHead = 0;
        InjuredBody = 0;

        TestStatus = DataControl.GetComponent<InputControl>().TestInput;

        audioSource = GetComponent<AudioSource>();

        BellRing = false;

    }

    void FixedUpdate()
    {
        // The sine keeps the value inside 50..100, so the byte cast never wraps.
        HitTransparent = (byte)(75f - 25f*Mathf.Sin(5f*Time.time));

        // Refreshed every step; the rest of this method acts only on these copies.
        TestStatus = DataControl.GetComponent<InputControl>().TestInput;

        PlayerHPCheck = DataControl.GetComponent<FightControl>().PlayerHP;
        PlayerInput = DataControl.GetComponent<InputControl>().PlayerInput;

        EnemyHPCheck = DataControl.GetComponent<FightControl>().EnemyHP;
        EnemyInput = DataControl.GetComponent<InputControl>().EnemyInput;

        EnemyBlockSuccessCheck = DataControl.GetComponent<FightControl>().EnemyBlockSuccessCheck;

        // TestInput 1 to 3 forces the enemy into a preset damage look (fresh, one stage, two
        // stages) and resets the camera, player position and down flags. This repeats every step
        // while the value holds. The HP block below still runs in the same step and recomputes
        // Hurt from HP.
        if(TestStatus >= 1 && TestStatus <= 3)
        {
            if(TestStatus == 1)
            {
                Hurt = "";
                InjuredHead = 0;
                InjuredBody = 0;
            }
            else if(TestStatus == 2)
            {
                Hurt = "Tired1";
                InjuredHead = EnemyHPHurt;
                InjuredBody = EnemyHPHurt;
            }
            else if(TestStatus == 3)
            {

                Hurt = "Tired2";
                InjuredHead = 2 * EnemyHPHurt;
                InjuredBody = 2 * EnemyHPHurt;
            }
            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightIdle" + Hurt, -1);
            Player.GetComponent<UnityArmatureComponent>().animation.Play("Idle", -1);

            PlayerCamera.transform.position = CameraPosition;
            PlayerCamera.transform.rotation = Quaternion.Euler(0, 0, 0);
            Player.transform.position = gloves;

            EnemyIsDown = false;
            PlayerIsDown = false;
        }

        // The exchange logic runs only while both fighters have HP above zero; at zero or below,
        // only the knockdown blocks at the end run.
        if (EnemyHPCheck > 0 && PlayerHPCheck > 0)
        {

            GameMode = StartDataObj.GetComponent<GameStartData>().GameMode;

            // The camera sways on a cycle of about 1.26 s (2π/5), by 0.1 units in x and y and 0.25
            // in z around its captured position.
            PlayerCamera.transform.position = CameraPosition + new Vector3(0.1f*Mathf.Sin(5*Time.time), 0.1f*Mathf.Sin(5*Time.time - 1), 0.25f*Mathf.Cos(5*Time.time));

            // The Lerp factor Speed*deltaTime*2 closes that fraction of the remaining gap per
            // step. With Speed 5 and a 0.02 s fixed step, 20% of the gap closes each step, so
            // knockbacks from PlayerGotPunch ease out.
            Player.transform.position = Vector3.Lerp(Player.transform.position, gloves, Speed*Time.deltaTime*2);
            Enemy.transform.position = Vector3.Lerp(Enemy.transform.position, EnemyPosition, Speed*Time.deltaTime*2);

            // The costume is reapplied every step from ClothesNumber, so a Clothes call shows on
            // the next step. Values other than 0, 1 and 2 leave the current slot displays as they
            // are.
            if (ClothesNumber == 0)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "Bra", "TankTop", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("Bra"));
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "BackHair", "BackHairLong", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("BackHair"));
            }
            else if (ClothesNumber == 1)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "Bra", "Bra", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("Bra"));
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "BackHair", "BackHairShort", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("BackHair"));
            }
            else if (ClothesNumber == 2)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "Bra", "Bikini", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("Bra"));
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "BackHair", "BackHairShort", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("BackHair"));
            }


            // One-shot animations (play count 1) stop playing when they finish; these checks then
            // restart the idle loop, using the current Hurt suffix.
            if(!Enemy.GetComponent<UnityArmatureComponent>().animation.isPlaying)
                Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightIdle" + Hurt, -1);

            if (!Player.GetComponent<UnityArmatureComponent>().animation.isPlaying)
                Player.GetComponent<UnityArmatureComponent>().animation.Play("Idle", -1);

            // Tiredness stage from HP thirds by integer division. With EnemyHPMax 90, HP 61..90 is
            // fresh, 31..60 is Tired1 and 1..30 is Tired2. The new suffix appears the next time an
            // idle animation starts.
            if(EnemyHPCheck > 2*(EnemyHPMax/3))
            {
                Hurt = "";

            }
            else if (EnemyHPCheck > (EnemyHPMax/3))
            {
                Hurt = "Tired1";
            }
            else if (EnemyHPCheck > 0)
            {
                Hurt = "Tired2";
            }

            //HeadInjured
            if(InjuredHead >= 2*EnemyHPHurt)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "HeadInjured", "HeadInjured2", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("HeadInjured"));
            }
            else if(InjuredHead >= EnemyHPHurt)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "HeadInjured", "HeadInjured", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("HeadInjured"));
            }
            else
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "HeadInjured", "HeadNoInjured", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("HeadInjured"));
            }
                
            //BodyInjured
            if(InjuredBody >= 2*EnemyHPHurt)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "TorsoInjured", "TorsoInjured2", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("TorsoInjured"));
            }
            else if (InjuredBody >= EnemyHPHurt)
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "TorsoInjured", "TorsoInjured", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("TorsoInjured"));
            }
            else
            {
                UnityFactory.factory.ReplaceSlotDisplay("Selena", "Selena", "TorsoInjured", "TorsoNoInjured", Enemy.GetComponent<UnityArmatureComponent>().armature.GetSlot("TorsoInjured"));
            }
                
            // Enemy attacks are edge-triggered. While EnemyIsAttack is false, this block starts at
            // most one attack animation for EnemyInput 1..8 and then latches; the latch clears
            // only when EnemyInput returns to 0. With input 0 the block still runs each step,
            // hiding the screen tint and clearing PlayerDrunk so the next enemy attack can land.
            if (!EnemyIsAttack)
            {
                HitEffectObj.GetComponent<RawImage>().enabled = false;
                PlayerDrunk = false;
                if (EnemyInput == 1)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightRUpper", 1);
                }

                else if (EnemyInput == 2)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightRStraight", 1);
                }

                else if (EnemyInput == 3)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightLJab", 1);
                }

                else if (EnemyInput == 4)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightLUpper", 1);
                }

                else if (EnemyInput == 5)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightRHook", 1);
                }

                else if (EnemyInput == 6)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightRBelly", 1);
                }

                else if (EnemyInput == 7)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightLBelly", 1);
                }

                else if (EnemyInput == 8)
                {
                    Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightLHook", 1);
                }

                EnemyIsAttack = true;
            }

            if (EnemyInput == 0 && EnemyIsAttack)
            {
                EnemyIsAttack = false;
            }

            // Player actions use the same latch on PlayerInput. Punches 2, 3 and 4 connect only
            // against matching enemy inputs: 0, 7 or 8 for 2; 0, 5 or 6 for 3; 0, 1 or 4 for 4.
            // Any other pairing falls to the last branch. For example, PlayerInput 2 against
            // EnemyInput 3 plays no punch, and because EnemyInput is nonzero the player takes the
            // hit.
            if (!PlayerIsAttack)
            {
                HitEffectObj2.GetComponent<SpriteRenderer>().enabled = false;

                if (PlayerInput == 1)
                {
                    Player.GetComponent<UnityArmatureComponent>().animation.Play("Block", 1);
                    // Invoke calls the method by its name string after 0.2 s, so renaming a
                    // callback breaks it without any compile error.
                    Invoke("PlayerGotBlock", 0.2f);
                }

                else if (PlayerInput == 2 && (EnemyInput == 0 || EnemyInput == 7 || EnemyInput == 8))
                {
                    Player.GetComponent<UnityArmatureComponent>().animation.Play("LeftPunchHigh", 1);

                    // The enemy's block outcome comes from FightControl; a landed punch adds one
                    // to the injury counter that drives the slot stages above.
                    if (EnemyBlockSuccessCheck == true)
                    {
                        Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightGuardHead", 1);
                        Invoke("EnemyGotBlock", 0.2f);
                    }
                    else
                    {
                        Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightHitHeadRight", 1);
                        Invoke("EnemyGotPunch", 0.2f);
                        InjuredHead ++;
                    }

                }

                else if (PlayerInput == 3 && (EnemyInput == 0 || EnemyInput == 5 || EnemyInput == 6))
                {
                    Player.GetComponent<UnityArmatureComponent>().animation.Play("RightPunchHigh", 1);

                    if (EnemyBlockSuccessCheck == true)
                    {
                        Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightGuardHead", 1);
                        Invoke("EnemyGotBlock", 0.2f);
                    }
                    else
                    {
                        Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightHitHeadLeft", 1);
                        Invoke("EnemyGotPunch", 0.2f);
                        InjuredHead ++;
                    }

                                       

                }

                else if (PlayerInput == 4 && (EnemyInput == 0 || EnemyInput == 1 || EnemyInput == 4))
                {
                    // Range(0, 2) with ints returns 0 or 1, picking the left or right low punch
                    // with even odds.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        Player.GetComponent<UnityArmatureComponent>().animation.Play("LeftPunchLow", 1);
                        PlayerBellyPunch = 1;

                        if (EnemyBlockSuccessCheck == true)
                        {
                            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightGuardBody", 1);
                            Invoke("EnemyGotBlock", 0.2f);
                        }
                        else
                        {
                            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightHitBellyRight", 1);
                            Invoke("EnemyGotPunch", 0.2f);
                            InjuredBody ++;
                        }

                                                
                    }
                    else
                    {
                        Player.GetComponent<UnityArmatureComponent>().animation.Play("RightPunchLow", 1);
                        PlayerBellyPunch = 2;

                        if (EnemyBlockSuccessCheck == true)
                        {
                            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightGuardBody", 1);
                            Invoke("EnemyGotBlock", 0.2f);
                        }
                        else
                        {
                            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightHitBellyLeft", 1);
                            Invoke("EnemyGotPunch", 0.2f);
                            InjuredBody ++;
                        }

                    }
                }

                else if (EnemyInput != 0 && PlayerInput != 1 && PlayerDrunk == false)
                {
                    Player.GetComponent<UnityArmatureComponent>().animation.Play("GotHit", 1);
                    Invoke("PlayerGotPunch", 0.2f);
                    PlayerDrunk = true;
                }

                PlayerIsAttack = true;
            }

            if (PlayerInput == 0 && PlayerIsAttack)
            {
                PlayerIsAttack = false;
            }
        }

        // EnemyIsDown makes the knockdown run once. BellRing is shared with the player-down
        // branch, and only Start clears it, so the end bell is scheduled at most once.
        if (EnemyHPCheck <= 0 && EnemyIsDown == false)
        {
            EnemyIsDown = true;
            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightDown", 1);

            if (BellRing == false)
            {
                Invoke("EndFight", 1.2f);
                BellRing = true;
            }

        }

        // At exactly 0 HP the player is marked down and the enemy returns to idle; the falling
        // camera below starts only at -1 or less.
        if (PlayerHPCheck <= 0 && PlayerIsDown == false)
        {
            PlayerIsDown = true;
            Enemy.GetComponent<UnityArmatureComponent>().animation.Play("FightIdle" + Hurt, -1);
        }

        // Each step moves the camera and player toward fixed world points at Speed units per
        // second and turns the camera toward (-60, 0, -60). Meanwhile the red tint stays on at
        // alpha 50.
        if(PlayerHPCheck <= -1)
        {
            HitEffectObj.GetComponent<RawImage>().enabled = true;
            HitEffectObj.GetComponent<RawImage>().color = new Color32(200, 100, 100, 50);

            PlayerCamera.transform.position = Vector3.MoveTowards(PlayerCamera.transform.position, new Vector3(0, -6, -7), Speed * Time.deltaTime);
            Player.transform.position = Vector3.MoveTowards(Player.transform.position, new Vector3(2, -2, -5), Speed * Time.deltaTime);

            Quaternion target = Quaternion.Euler(-60, 0, -60);

            PlayerCamera.transform.rotation = Quaternion.Lerp(PlayerCamera.transform.rotation, target, Speed * Time.deltaTime);

            if (BellRing == false)
            {
                Invoke("EndFight", 1.2f);
                BellRing = true;
            }

        }

    }

    /// <summary>
    /// Runs 0.2 s after GotHit and is skipped if the player has reached 0 HP by then. The offset
    /// throws the player 3 units back in z and about 0.5 up, which FixedUpdate's Lerp then eases
    /// back.
    /// </summary>
    void PlayerGotPunch()
    {
        if(PlayerHPCheck >= 1)
        {
            HitEffectObj.GetComponent<RawImage>().enabled = true;
            HitEffectObj.GetComponent<RawImage>().color = new Color32(200, 100, 100, HitTransparent);
            audioSource.PlayOneShot(PlayergotPunchSound, 0.8f); //Bíp-bép-bó-bón
            Player.transform.position += new Vector3(0.1f*Mathf.Sin(5*Time.time), 0.5f + 0.1f*Mathf.Sin(5*Time.time - 1), -3f);
        }
    }

    void PlayerGotBlock()
    {
        if(PlayerHPCheck >= 1)
        {
            audioSource.PlayOneShot(PlayergotBlockSound, 1f); //Bíp-bép-bó
        }
    }

    /// <summary>
    /// Places the hit spark by the punch kind in PlayerInput when this callback runs, not when the
    /// punch was thrown. If the input has since changed to a value other than 2, 3 or 4, the spark
    /// stays at its last position. It is hidden again on the next step where PlayerIsAttack is
    /// false.
    /// </summary>
    void EnemyGotPunch()
    {

        HitEffectObj2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, HitTransparent);

        if (PlayerInput == 2)
        {
            HitEffectObj2.transform.position = new Vector3(-0.56f, 1.64f, -1.6f);
        }
        else if (PlayerInput == 3)
        {
            HitEffectObj2.transform.position = new Vector3(0.35f, 1.35f, -1.6f);
        }
        else if (PlayerInput == 4)
        {
            if(PlayerBellyPunch == 1)
            {
                HitEffectObj2.transform.position = new Vector3(0.02f, -2.58f, -1.6f);
            }
            else if(PlayerBellyPunch == 2)
            {
                HitEffectObj2.transform.position = new Vector3(-0.40f, -2.58f, -1.6f);
            }
        }
            
        HitEffectObj2.GetComponent<SpriteRenderer>().enabled = true;
        audioSource.PlayOneShot(EnemygotPunchSound, 3.5f); //Buá-ứ-ựttt

        // Range(0, 4) gives 0..3, and 0 plays no cry, so about one hit in four carries only the
        // impact sound.
        EnemyOuchNumber = UnityEngine.Random.Range(0, 4);

        if(EnemyOuchNumber == 1)
        {
            audioSource.PlayOneShot(EnemyOuchSound1, 3.5f);
        }
        else if(EnemyOuchNumber == 2)
        {
            audioSource.PlayOneShot(EnemyOuchSound2, 3.5f);
        }
        else if (EnemyOuchNumber == 3)
        {
            audioSource.PlayOneShot(EnemyOuchSound3, 3.5f);
        }



    }

    void EnemyGotBlock()
    {
        audioSource.PlayOneShot(EnemygotBlockSound, 2.5f);
    }

    void EndFight()
    {
        audioSource.PlayOneShot(EndBell, 0.8f);
    }

    /// <summary>
    /// Sets the costume index that FixedUpdate reapplies every step; only 0, 1 and 2 change the
    /// slots.
    /// </summary>
    public void Clothes(int ClothesButton)
    {
        ClothesNumber = ClothesButton;
    }
}
