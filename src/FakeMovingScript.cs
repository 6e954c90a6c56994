/*
 * Fakes camera motion by swaying the ring and the background light around their start positions
 * every frame while the enemy has HP. The motion stops once the enemy's HP reaches 0.
 */
using UnityEngine;

public class FakeMovingScript : MonoBehaviour
{

    public GameObject BoxingRing;
    private Vector3 BoxingRingStartPosition;

    public GameObject BackGroundLight;
    private Vector3 BackGroundLightStartPosition;

    public int EnemyHP;
    public GameObject DataControl;

    private int Turn;
    private float RingRotation;

    // Start is called before the first frame update
    void Start()
    {
        BoxingRingStartPosition = BoxingRing.transform.position;
        BackGroundLightStartPosition = BackGroundLight.transform.position;

        RingRotation = 45;

        Turn = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
        EnemyHP = DataControl.GetComponent<FightControl>().EnemyHP;

        if(EnemyHP > 0)
        {
            // Range(0, 100) yields 0..99, so the turn direction flips on about 4 frames in 100
            // (values 96..99).
            if(UnityEngine.Random.Range(0, 100) > 95)
            {
                Turn = Turn*-1;
            }

            // Rotation accumulates from 45 degrees, so the ring drifts round rather than swinging
            // back and forth, and its rate shifts as the two sines vary.
            RingRotation += 0.1f*Turn*(Mathf.Sin(0.01f*Time.time) + 0.1f*Mathf.Sin(2*Time.time + 1));

            // The ring slides up to 2 units in x and 1 unit in z.
            BoxingRing.transform.position = BoxingRingStartPosition + new Vector3(2.0f*Mathf.Sin(0.5f*Time.time), 0, -Mathf.Sin(2*Time.time + 1));
            BoxingRing.transform.rotation = Quaternion.Euler(0f, RingRotation, 0f);

            BackGroundLight.transform.position = BackGroundLightStartPosition + new Vector3(0.2f*Mathf.Sin(5*Time.time), 0, 0.1f*Mathf.Sin(5*Time.time + 1));
        }

    }

}
