/*
 * Pressing F1 spins KoloKurwa by a random angle times five over five seconds with iTween. On
 * completion, animfinish maps the final z rotation onto one of 24 sectors and logs that sector's
 * prize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewWheelOfFortune : MonoBehaviour
{
    private int idx = 0;
    public GameObject KoloKurwa;
    /// <summary>
    /// Holds 24 entries, so each sector spans 360/24 = 15 degrees, centred on i*15.
    /// </summary>
    private float[] winTable = new float[]{0,
100,
500,
0,
200,
1000,
100,
1000,
0,
200,
500,
1000,
100,
200,
0,
1000,
200,
0,
1000,
500,
0,
200,
500,
100 };

    private bool finished;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.F1))
        {
            StartCoroutine(spin());
        }
    }

    IEnumerator spin()
    {
        RandomGenerator gen = new RandomGenerator();
        int angle = gen.GetInt(0, 360);
        int spins = 5;

        // Integer division picks a sector. For example, angle 100 gives 100/15 = 6, which selects
        // 100.
        float win = winTable[angle / (360/winTable.Length)];

        // For example, angle 100 turns the wheel 500 degrees. iTween then calls animfinish on this
        // object.
        iTween.RotateAdd(KoloKurwa,
            iTween.Hash("z", angle*spins, "oncompletetarget", gameObject, "oncomplete", "animfinish", "time", 5)
            );

        while (!finished)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    void animfinish()
    {
        Vector3 angle = KoloKurwa.transform.localRotation.eulerAngles;
        Debug.Log("Angle " + angle);
        finished = true;

        int i = 0;
        // An angle in [352.5, 360) matches only at j = 360, giving i = 24. The modulo below folds
        // that back to sector 0.
        for (int j = 0; j <= 360; j += 15)
        {
            float start = j - 7.5f;
            float end = start + 15f;

            if (angle.z >= start && angle.z < end)
            {
                break;
            }

            i++;
        }

       
        float win = winTable[i % winTable.Length];
        Debug.Log("Complete at:_ " + win);
    }
}
