/*
 * Scales the enemy health bar's width to current HP over the HP read on the first Update, and
 * trails it with a hurt bar that shrinks toward it.
 */
using UnityEngine;

public class EnemyBar : MonoBehaviour
{
    public static int maxHealthEnemy;
    public float currentHealthEnemy = maxHealthEnemy;
    private bool firstUpdate = true;

    public float barEnemy;

    public float rectSpace;

    public RectTransform BlackBarEnemy;
    public RectTransform HealthBarEnemy;
    public RectTransform HurtEnemy;

    public GameObject DataControl;

    // Start is called before the first frame update
    void Start()
    {
        BlackBarEnemy.sizeDelta = new Vector2(BlackBarEnemy.sizeDelta.x, BlackBarEnemy.sizeDelta.y);
        HealthBarEnemy.sizeDelta = new Vector2(HealthBarEnemy.sizeDelta.x, HealthBarEnemy.sizeDelta.y);
        HurtEnemy.sizeDelta = new Vector2(HurtEnemy.sizeDelta.x, HurtEnemy.sizeDelta.y);

        maxHealthEnemy = DataControl.GetComponent<FightControl>().EnemyHP;

    }

    // Update is called once per frame
    void Update()
    {
        
        // Full width and max HP are captured once, so the bar must be at full size, and the enemy
        // at full HP, on that first frame.
        if(firstUpdate == true)
        {
            currentHealthEnemy = DataControl.GetComponent<FightControl>().EnemyHP;
            maxHealthEnemy = DataControl.GetComponent<FightControl>().EnemyHP;

            barEnemy = currentHealthEnemy / maxHealthEnemy;

            rectSpace = HealthBarEnemy.sizeDelta.x;

            firstUpdate = false;
        }

        currentHealthEnemy = DataControl.GetComponent<FightControl>().EnemyHP;

        // currentHealthEnemy is a float, so this divides in floating point: 40 of 80 HP gives 0.5
        // and half the width.
        barEnemy = currentHealthEnemy / maxHealthEnemy;

        HealthBarEnemy.sizeDelta = new Vector2(barEnemy * rectSpace, HealthBarEnemy.sizeDelta.y);

        // The hurt bar shrinks by 150 units per second (3 × 50) until it reaches the health bar,
        // and snaps to the health bar's size whenever it is narrower.
        if(HurtEnemy.sizeDelta.x > HealthBarEnemy.sizeDelta.x)
        {
            HurtEnemy.sizeDelta += new Vector2(-3f, 0f) * Time.deltaTime * 50f;
        }
        if(HurtEnemy.sizeDelta.x < HealthBarEnemy.sizeDelta.x)
        {
            HurtEnemy.sizeDelta = HealthBarEnemy.sizeDelta;
        }

    }

}
