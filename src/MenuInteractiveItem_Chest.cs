/*
 * Treasure chest bonus triggered by the menu hold. When the player's chest bonus is ready, open
 * plays the chest animation forward, draws a level-scaled coin win, shows it, plays the animation
 * backwards, then credits Balance and points and commits the chest bonus. Otherwise a dialog
 * offers to reset the timer for BonusResetPrice diamonds. isRunning stays set for the whole open
 * sequence, so holds that finish meanwhile do nothing.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuInteractiveItem_Chest : MenuInteractiveItem
{
    private bool finished;

    private bool isRunning;




    public float BonusResetPrice = 1;

    public override IEnumerator nextStep()
    {
        if(isRunning)
            yield break;

        if (Singleton<Gracz>.Instance.bonusChestReady)
        {
            yield return StartCoroutine(open());
        }
        else
        {
            DialogWindowManager.Instance.BonusNotAvailable("Treasure Chest Bonus not available yet", "Do you like to reset timer?", BonusResetPrice, () => 
            {
                // Runs as the dialog's callback; it deducts the price from Diamond and moves the
                // chest date to a minute ago before committing.
                Singleton<Gracz>.Instance.Diamond -= BonusResetPrice;
                Singleton<Gracz>.Instance.dateChestBonus = DateTime.UtcNow.AddMinutes(-1);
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



        // A draw of 800 at Level 3 gives 800 × 0.3 = 240.
        float win = new RandomGenerator().GetInt(500,1000);
        float modifier = Singleton<Gracz>.Instance.Level * 0.1f;
        win *= modifier;

        // Floor for low levels: a draw of 600 at Level 1 gives 60, which is raised to 100.
        if (win < 100)
            win = 100;

        // winWithLuck adds LuckyCount percent on top; 240 with LuckyCount 15 shows 276. Balance is given
        // win and its setter adds the same share, so 276 is credited.
        float winWithLuck = win * (Singleton<Gracz>.Instance.LuckyCount / 100);
        winWithLuck += win;
        MenuLoadingBar.Instance.ShowMoneyWinInfoDialog(winWithLuck);

        yield return new WaitForSeconds(1.0f);

        foreach (AnimationState state in anim)
        {
            state.speed = -1.0f;
            // Speed -1 starting from the clip's end plays it backwards, closing the chest.
            state.time = state.length;
        }

        anim.Play();

        yield return new WaitForSeconds(2.0f);

        // Credit and commit come only after the closing animation and two more seconds.
        Singleton<Gracz>.Instance.Balance += win;
        Singleton<Gracz>.Instance.AddPointsFromBonus(win);
        Singleton<Gracz>.Instance.CommitChestBonus();


        yield return new WaitForSeconds(2.0f);

        isRunning = false;
    }

    private string formatWinString(float amount)
    {
        // Groups thousands with no decimals, so 1234.6 becomes "1,235".
        return string.Format("{0:#,###0}", amount);
    }
}
