/*
 * Wheel of fortune bonus started by the menu hold. When bonusFortuneReady is set, spin has iTween
 * add five full turns plus a random angle to the wheel's z rotation over five seconds. iTween
 * calls animUpdate each frame to show the sector's amount and calls animfinish at the end to pay
 * it out. The shared finished flag lets spin wait for animfinish, and isRunning blocks new spins
 * until two seconds after that. When the bonus is not ready, a dialog offers a timer reset for
 * BonusResetPrice diamonds.
 */
using System;
using UnityEngine;
using System.Collections;

public class MenuInteractiveItem_WheelOfFortune : MenuInteractiveItem
{
    /// <summary>
    /// One amount per 15° sector, with index 0 centred on 0°; 0 marks a bankrupt sector.
    /// </summary>
    private float[] winTable = new float[24]
    {
        0,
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
        100
    };

    public GameObject KoloKurwa;
    public UILabel WinLabel;

    private bool finished;
    private bool isRunning;


    public float BonusResetPrice = 1;

    void OnEnable()
    {
        WinLabel.text = string.Empty;
    }

    public override IEnumerator nextStep()
    {
        if(isRunning)
            yield break;

        if (Singleton<Gracz>.Instance.bonusFortuneReady)
        {
            yield return StartCoroutine(spin());
        }
        else
        {
            DialogWindowManager.Instance.BonusNotAvailable("Wheel Of Fortune Bonus not available yet", "Do you like to reset timer?", BonusResetPrice, () => 
                {
                    Singleton<Gracz>.Instance.Diamond -= BonusResetPrice;
                    Singleton<Gracz>.Instance.dateFortuneBonus = DateTime.UtcNow.AddMinutes(-1);
                    Singleton<Gracz>.Instance.CommitToCloud(true);
                });
        }
    }

    private IEnumerator spin()
    {
        isRunning = true;
        finished = false;

        RandomGenerator gen = new RandomGenerator();
        int angle = gen.GetInt() % 360;

        int spins = 5;
        // Five turns are 1800°; with an angle of 130 the wheel turns 1930°. Since the rotation is
        // added, the landing sector depends on the start rotation plus the angle.
        int rotations = spins * 360;
        rotations += angle;

        // iTween calls animUpdate and animfinish by name on this object, so renaming them breaks
        // the callbacks.
        iTween.RotateAdd(KoloKurwa, iTween.Hash("z", rotations, "oncompletetarget", gameObject, "oncomplete", "animfinish", "time", 5, "onupdate", "animUpdate", "onupdatetarget", gameObject));

        while (!finished)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        yield return new WaitForSeconds(2.0f);

        isRunning = false;
    }

    private void animUpdate()
    {
        Vector3 angle = KoloKurwa.transform.localRotation.eulerAngles;

        int idx = 0;
        // Sector i covers i×15 − 7.5 up to i×15 + 7.5 degrees, so z = 20 stops at i = 15 with idx
        // 1. A z of 355 falls only in the i = 360 band, giving idx 24, which the guard below
        // skips.
        for (int i = 0; i <= 360; i += 15)
        {
            float min_angle = i - 7.5f;
            float max_angle = min_angle + 15f;
            if (angle.z >= min_angle && angle.z < max_angle)
                break;

            ++idx;
        }

        if(idx < 0 || idx > winTable.Length-1)
            return;
        
        float amont = winTable[idx];
        string text = string.Empty;
        if(amont == 0)
            text = "bankrut";
        else
            text = formatWinString(amont);

        WinLabel.text = text;
    }

    private void animfinish() 
    {
        Vector3 angle = KoloKurwa.transform.localRotation.eulerAngles;

        // Ends the wait in spin; spin clears it for the next turn.
        finished = true;

        int idx = 0;
        for (int i = 0; i <= 360; i += 15)
        {
            float min_angle = i - 7.5f;
            float max_angle = min_angle + 15f;
            if (angle.z >= min_angle && angle.z < max_angle)
                break;

            ++idx;
        }

        // Folds idx 24, reached for z from 352.5 up to 360, back to sector 0, which straddles 0°.
        idx %= winTable.Length;

        float amont = winTable[idx];

        string text = string.Empty;
        if(amont == 0)
            text = "bankrut";
        else
            text = formatWinString(amont);

        WinLabel.text = text;

        if (amont > 0)
        {
            // The dialog shows the luck-boosted amount; the Balance setter adds the same share to the
            // table amount.
            float winWithLuck = amont * (Singleton<Gracz>.Instance.LuckyCount / 100);
            winWithLuck +=  amont;

            Singleton<Gracz>.Instance.Balance += amont;
            Singleton<Gracz>.Instance.AddPointsFromBonus(amont);

            MenuLoadingBar.Instance.ShowMoneyWinInfoDialog(winWithLuck);
        }

        // Committed for bankrupt results as well as wins.
        Singleton<Gracz>.Instance.CommitWheelOfFortuneBonus();

        StartCoroutine(WaitAndClean());
    }

    private IEnumerator WaitAndClean()
    {
        yield return new WaitForSeconds(3.0f);
        WinLabel.text = string.Empty;

    }

    private string formatWinString(float amount)
    {
        return string.Format("{0:#,###0}", amount);
    }

}
