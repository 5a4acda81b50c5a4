/*
 * Safe bonus with the same flow as the treasure chest. When bonusSafeReady is set, open animates
 * the safe open, shows a level-scaled win, closes it, then credits Balance and points and commits
 * the safe bonus; otherwise a dialog offers a timer reset for BonusResetPrice diamonds. The win
 * scales by Settings.BONUS2_PLAYER_MOD rather than a fixed factor, and the win dialog stays up two
 * seconds before the safe closes. isRunning guards the whole sequence.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuInteractiveItem_Sejf : MenuInteractiveItem
{
    private bool finished;
    private bool isRunning;




    public float BonusResetPrice = 1;

    public override IEnumerator nextStep()
    {
        if(isRunning)
            yield break;

        if (Singleton<Gracz>.Instance.bonusSafeReady)
        {
            yield return StartCoroutine(open());
        }
        else
        {
            DialogWindowManager.Instance.BonusNotAvailable("Safe Bonus not available yet", "Do you like to reset timer?", BonusResetPrice, () => 
                {
                    // Callback for the reset dialog: deducts the diamonds, dates the safe bonus
                    // one minute back and commits.
                    Singleton<Gracz>.Instance.Diamond -= BonusResetPrice;
                    Singleton<Gracz>.Instance.dateSafeBonus = DateTime.UtcNow.AddMinutes(-1);
                    Singleton<Gracz>.Instance.CommitToCloud(true);
                });
        }
    }

    private IEnumerator open()
    {
        isRunning = true;

        Animation anim = gameObject.GetComponent<Animation>();

        // A tap while the animation still plays is dropped; isRunning is cleared so a later tap
        // can open.
        if(anim.isPlaying)
        {
            isRunning = false;
            yield break;
        }


        foreach (AnimationState state in anim)
        {
            state.speed = 1.0f;
            state.time = 0.0f;
        }

        anim.Play();
        while (anim.isPlaying)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }



        // win = draw from GetInt(500, 1000) × Level × BONUS2_PLAYER_MOD, then floored at 100.
        float win = new RandomGenerator().GetInt(500,1000);
        float modifier = Singleton<Gracz>.Instance.Level * Settings.BONUS2_PLAYER_MOD;
        win *= modifier;

        if (win < 100)
            win = 100;

        // The dialog shows the luck-boosted amount; the Balance setter adds the same share to win.
        float winWithLuck = win * (Singleton<Gracz>.Instance.LuckyCount / 100);
        winWithLuck += win;
        MenuLoadingBar.Instance.ShowMoneyWinInfoDialog(winWithLuck);

        yield return new WaitForSeconds(2.0f);

        foreach (AnimationState state in anim)
        {
            state.speed = -1.0f;
            // Playing from the end at speed -1 runs the clip in reverse to close the safe.
            state.time = state.length;
        }

        anim.Play();

        yield return new WaitForSeconds(2.0f);

        Singleton<Gracz>.Instance.Balance += win;
        Singleton<Gracz>.Instance.AddPointsFromBonus(win);
        Singleton<Gracz>.Instance.CommitSafeBonus();


        yield return new WaitForSeconds(2.0f);

        // Cleared only after the last wait, so nextStep drops holds that finish during the
        // sequence.
        isRunning = false;
    }

    private string formatWinString(float amount)
    {
        return string.Format("{0:#,###0}", amount);
    }
}
