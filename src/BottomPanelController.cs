/*
 * Holds the bet selection and win display for a draw-poker round, and turns the single deal button
 * into a two-step control. The first press pays the bet and deals through the game controller, and
 * the second redraws. The prepare flag marks which step comes next. The bet buttons act only while
 * it is set, so the bet cannot change between the two steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class BottomPanelController : MonoBehaviour 
{
    private List<GameBets> bets = Settings.GAME_BETS;
    private int betIndex;
    private int win;
    private bool prepare;

    private Gracz player;
    private PokerGameController gameController;

    public UIButton dealButton;

    public string BetText
    {
        get{ return bets[betIndex].Bet.KiloFormat(); }
    }

    public string WinText
    {
        get { return win.KiloFormat(); }
    }

    public void Setup(PokerGameController gameController, Gracz player)
    {
        this.gameController = gameController;
		dealButton.isEnabled = true;

        this.player = player;
        // Starts on the second entry of the bet table; IncreaseBet only cycles through indexes 1
        // and up.
        betIndex = 1;
        win = 0;
        prepare = true;

        disableButton();
    }

    public void Cleanup()
    {
        player = null;
    }
		

	public void IncreaseBet()
	{
		if (!prepare)
			return;
		if (SoundManager.Instance != null)
			SoundManager.Instance.PlayClickSound();
	    // Cycles upward, wrapping from the last bet to index 1; a bet above the player's level
	    // resets to index 1, so with levels rising by index the player cycles only through
	    // unlocked bets.
	    betIndex = betIndex % (bets.Count - 1) + 1;
        if(bets[betIndex].ReqLevel > Gracz.Instance.Level)
            betIndex = 1;

        disableButton();
	}

	public void DecreaseBet()
	{
		if (!prepare)
			return;
		if (SoundManager.Instance != null)
			SoundManager.Instance.PlayClickSound();
        betIndex--;
        // Stepping down past index 1 wraps to the highest bet the player's level allows, found by
        // scanning the table from the top.
        if (betIndex < 1)
        {
            for (int i = bets.Count-1; i >= 0; i--)
            {
                if (bets[i].ReqLevel <= Gracz.Instance.Level)
                {
                    betIndex = i;
                    break;
                }
            }
        }

        disableButton();
	}

	public void Deal()
	{
		if (SoundManager.Instance != null)
			SoundManager.Instance.PlayClickSound();
        if (Gracz.Instance.Balance < bets[betIndex].Bet && prepare){
            DialogWindowManager.Instance.ShowNoFoundsDialog();
            return;
        }
        // StartCoroutine runs deal() up to its first yield at once, so it reads prepare before the
        // flip below and picks the matching step.
        StartCoroutine(deal());

        if (prepare)
            win = 0;
        prepare = !prepare;
	}

    public void SetWin(int win)
    {
        this.win = win;
    }

    private System.Collections.IEnumerator deal()
    {
        if (prepare)
        {
			dealButton.isEnabled = false;
            yield return StartCoroutine(gameController.PrepareDeal(betIndex));
			dealButton.isEnabled = true;
        }
        else
        {
			dealButton.isEnabled = false;
            yield return StartCoroutine(gameController.Deal());
			dealButton.isEnabled = true;
            disableButton();
        }
    }

    private void disableButton()
    {
    }
}
