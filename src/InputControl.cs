using UnityEngine;

/// <summary>
/// Turns held keys into the player's and the test inputs, and runs the enemy's attack cycle: a
/// count down to 0, then the drawn attack for WaitingTime seconds, then a new draw.
/// </summary>
public class InputControl : MonoBehaviour
{
    public int PlayerInput;
    public int EnemyInput;
    public int TestInput;
    public int EnemyNextAttack;
    public float WaitingTime;
    public float RoundTime;             // 카운트 시작값
    public float RoundTimeCounting;

    void Awake()
    {
        // Set before any other script's Start reads them.
        this.EnemyNextAttack = Random.Range(1, 9);
        this.RoundTimeCounting = this.RoundTime;
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            this.PlayerInput = 1;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            this.PlayerInput = 2;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            this.PlayerInput = 3;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            this.PlayerInput = 4;
        }
        else
        {
            this.PlayerInput = 0;
        }

        if (Input.GetKey(KeyCode.F1))
        {
            this.TestInput = 1;
        }
        else if (Input.GetKey(KeyCode.F2))
        {
            this.TestInput = 2;
        }
        else if (Input.GetKey(KeyCode.F3))
        {
            this.TestInput = 3;
        }
        else
        {
            this.TestInput = 0;
        }

        // The count stays at 0 while the enemy attacks.
        if (this.RoundTimeCounting > 0)
        {
            this.RoundTimeCounting -= Time.deltaTime;
            if (this.RoundTimeCounting <= 0)
            {
                this.RoundTimeCounting = 0;
                this.EnemyInput = this.EnemyNextAttack;
                Invoke("EnemyAttackEnd", this.WaitingTime);
            }
        }
    }

    void EnemyAttackEnd()
    {
        this.EnemyInput = 0;
        this.EnemyNextAttack = Random.Range(1, 9);
        this.RoundTimeCounting = this.RoundTime;
    }
}
