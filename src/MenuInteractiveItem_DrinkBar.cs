/*
 * Sells luck for diamonds when the hold completes: a price of 3 adds 30 to LuckyCount, 2 adds 15
 * and any other positive price adds 5. The gain is then shown and committed; a price of zero or
 * less does nothing.
 */
using UnityEngine;
using System.Collections;

public class MenuInteractiveItem_DrinkBar : MenuInteractiveItem
{
    public float mPrice;


    public override IEnumerator nextStep()
    {
        if (mPrice <= 0)
            yield break;
            
        if (Singleton<Gracz>.Instance.Diamond < mPrice)
        {
            // Asks for the shortfall: a price of 3 with 1 diamond requests 2.
            DialogWindowManager.Instance.NeedMoreDiamonds(mPrice - Singleton<Gracz>.Instance.Diamond);
            yield break;
        }

        Singleton<Gracz>.Instance.Diamond -= mPrice;
        


        float winPercent = 0;
        if (mPrice == 3)
            winPercent = 30;
        else if (mPrice == 2)
            winPercent = 15;
        else
            winPercent = 5;


       


        Singleton<Gracz>.Instance.LuckyCount += winPercent;
        MenuLoadingBar.Instance.ShowPlusLuckyDialog(winPercent);

        Singleton<Gracz>.Instance.CommitToCloud(false);

        yield break;
    }
}
