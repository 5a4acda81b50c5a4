/*
 * Runs one slot machine screen. It keeps the bet, win, free-spin and auto-spin counters and turns
 * button taps into spins. A tap goes StartSpin → spin → innerSpin, which charges the bet on
 * Gracz.Instance and asks SlotsGame for a SpinResult. It lets ReelRenderer animate that result
 * through startSpinning, then credits the payout and starts printWinSprite, the bonus game and any
 * free spins. The autoSpin loop calls innerSpin directly and waits while pauseAutoSpin is set; the
 * double-up and bonus games set it, and their callbacks clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotsGameController : GameBase {
	/// <summary>
	/// Raised after each IncreaseBet or DecreaseBet call that gets past its guards, so listeners
	/// such as SlotsPaytable can rescale to the new bet.
	/// </summary>
	public System.EventHandler OnBetChange;
	public Transform CardboardTransform;
	private Vector3 CardboardOrgPos;
	public Vector3 CardboardBonusPos;
	public InGameController inGameController;
	private SlotsGame slotsGame;
	/// <summary>
	/// Index into bets; the Bet, BetExp and ReqLevel of the current stake are read from this entry,
	/// and each enable resets it to 1.
	/// </summary>
	private int betIndex;
	private List<GameBets> bets = Settings.GAME_BETS;
	private int bet;
	/// <summary>
	/// Free spins still owed; while above zero no stake is charged and the bet cannot be changed.
	/// </summary>
	private int freeSpins;
	/// <summary>
	/// Payout of the last spin, replaced by the double-up result when that game ends.
	/// </summary>
	private int win;
	/// <summary>
	/// Auto spins left; StartSpin sets it to zero to end the autoSpin loop.
	/// </summary>
	private int autoSpins;
	private bool spinning;
	/// <summary>
	/// Set when a double-up or bonus game opens and cleared in its callback; autoSpin waits while
	/// it is true.
	/// </summary>
	private bool pauseAutoSpin;
	/// <summary>
	/// Cleared when printWinSprite starts and set by hideSprites; a true value keeps the free-spins
	/// banner from showing.
	/// </summary>
	private bool skipSprites;
	/// <summary>
	/// Countdown for waitForSecondsOrPress; hideSprites zeroes it, which ends that wait early.
	/// </summary>
	private float waitTime;

	public GameObject freeSpinContainer;
	public GameObject bonusGameContainer;
	public GameObject doubleUpGameContainer;
	public GameObject reelRenderer;
	public GameObject Ekran;

	public UIButton spinButton;
	public UIButton doubleUpButton;
	public UIButton autoSpinButton;
	public SlotsWinInfoSprite winInfoSprite;
	/// <summary>
	/// True from a spin tap until the reels stop, or until the funds check fails; StartSpin,
	/// StartAutospin and both bet buttons do nothing while it is set.
	/// </summary>
	private bool spinInProgress = false;

	public GameObject PayTableLinesContainer;
	public GameObject PayTable;
	public GameObject PayLines;

	#region UI BUTTON

	public void PayTableClick()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		// A second tap on the same view closes the panel, while a tap with the lines view open
		// switches to the table instead.
		if(PayTableLinesContainer.activeSelf && PayTable.activeSelf)
		{
			PayTableLinesClose();
			return;
		}
		PayTableLinesContainer.SetActive(true);
		PayLines.SetActive(false);
		PayTable.SetActive(true);
		inGameController.RefreshButtons();
	}

	public void PayLinesClick()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		if(PayTableLinesContainer.activeSelf && PayLines.activeSelf)
		{
			PayTableLinesClose();
			return;
		}
		PayTableLinesContainer.SetActive(true);
		PayLines.SetActive(true);
		PayTable.SetActive(false);
		inGameController.RefreshButtons();
	}
	public void PayTableLinesClose()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		PayTableLinesContainer.SetActive(false);
	}

	public override void Setup(int i)
	{
		Debug.Log(i);
	}

	public string FreeSpinsText
	{
		get{
			return freeSpins.ToString();
		}
	}

	public string AutoSpinsText
	{
		get{
			// For example, 12 spins left gives "AUTOSPINS LEFT: 12".
			if(autoSpins>0)
				return "AUTOSPINS LEFT: "+autoSpins.ToString();
			
			return "AUTOSPINS";

		}
	}

	public string BetText
	{
		get {
			return bet.KiloFormat();
		}
	}

	public string WinText
	{
		get {
			return win.KiloFormat();
		}
	}

	public int Bet
	{
		get {return bet;}
	}
	#endregion

	private void Start()
	{
		// The game logic object is made only here, so spins depend on Start having run.
		slotsGame = new SlotsGame();

		CardboardOrgPos = CardboardTransform.position;

		GameAnalitics.LogSceneLoad (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	private void OnEnable()
	{
		base.OnEnable();
		// Each enable starts a fresh session, with counters cleared, the stake back at index 1 and
		// both buttons enabled.
		win = 0;
		freeSpins = 0;
		autoSpins = 0;

		setSprite(spinButton, "spin");
		doubleUpButton.gameObject.SetActive(false);

		betIndex = 1;
		bet = bets[betIndex].Bet;
        
		spinning = false;
		spinInProgress = false;
		autoSpinButton.isEnabled = true;
		spinButton.isEnabled = true; 
		disableButtonNoFunds();
		inGameController.RefreshButtons();
	}

	private void OnDisable()
	{
		hideSprites();
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.StopSpinningSound();
		}
		base.OnDisable();
	}

	public void IncreaseBet()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		if(freeSpins > 0)
			return;
		if(spinInProgress)
			return;
		
		// Steps up and wraps from the last entry to 0; with five entries, index 4 goes to 0. An
		// entry whose ReqLevel is above the player's level, or whose Bet is 0, sends the index
		// back to 1.
		betIndex = (betIndex + 1) % bets.Count;
		if(bets[betIndex].ReqLevel > Gracz.Instance.Level)
		{
			betIndex = 1;
		}
		bet = bets[betIndex].Bet;
		if(bet == 0)
		{
			betIndex = 1;
			bet = bets[betIndex].Bet;
		}
		
		if(OnBetChange != null)
		{
			OnBetChange(this, System.EventArgs.Empty);
		}
	}

	public void DecreaseBet()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		if(freeSpins > 0)
			return;
		if(spinInProgress)
			return;
		
		// Below index 1 the stake wraps to the highest entry whose ReqLevel the player meets,
		// searching down from the end. From index 1, if no entry qualifies, the index stays at 0.
		betIndex--;
		if(betIndex <1)
		{
			for(int i = bets.Count-1; i>=0; i--)
			{
				if(bets[i].ReqLevel <= Gracz.Instance.Level){
					betIndex = i;
					break;
				}
			}
		}
		bet = bets[betIndex].Bet;
		
		if(OnBetChange != null)
		{
			OnBetChange(this, System.EventArgs.Empty);
		}
	}

	public void StartSpin()
	{
		// During auto spins a spin tap acts as cancel. Zeroing autoSpins ends the autoSpin loop
		// after its current step, and that loop then re-enables both buttons and restores the spin
		// sprite.
		if(autoSpins>0)
		{
			autoSpins = 0;
			autoSpinButton.isEnabled = false;
			spinButton.isEnabled = false;
			return;
		}
		if(!spinInProgress)
		{
			// Set before the spin's first delay, so a second tap in that delay starts no second spin.
			spinInProgress = true;
			StartCoroutine(spin());
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlaySpinButtonSound();
			}
		}
	}

	public void StartDoubleUpGame() {

		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		if(AchievementsManager.Instance!=null)
		{
			AchievementsManager.Instance.ReportOneShootAchievement("<DOUBLE_GAME_ACHIEVEMENT_ID>");
		}
		hideSprites();

		doubleUpButton.gameObject.SetActive(false);
		pauseAutoSpin = true;
		// innerSpin already credited the payout, so the callback only settles the difference: with
		// win 200, a result of 400 adds 200 and a result of 0 takes 200 back.
		doubleUpGameContainer.gameObject.GetComponent<DoubleUpGameController>().AddCallback(win, (result) => {
			if(result > 0){
				int extraWin = result-win;
				Gracz.Instance.Balance += extraWin;
				Gracz.Instance.AddPointsFromBonus(extraWin);
			}else{
				Gracz.Instance.Balance -= win;
			}
			Gracz.Instance.CommitToCloud(false);
			win = result;
			pauseAutoSpin = false;

		});

		doubleUpGameContainer.SetActive(true);
		inGameController.RefreshButtons();
	}
	
	public void StartAutospin()
	{
		if(SoundManager.Instance!=null)
		{
			SoundManager.Instance.PlayClickSound();
		}
		if(spinInProgress)
			return;
		
		
		// The button path asks for 999 auto spins; OnAutoSpinValueChange sets a count picked from
		// the popup.
		autoSpins = 999;
		
		if(autoSpins > 0)
		{
			StartCoroutine(autoSpin());
			
		}
		
	}

	public void OnAutoSpinValueChange()
	{
		int value = 0;
		UIPopupList list = autoSpinButton.gameObject.GetComponent<UIPopupList>();
		// A value that does not parse leaves 0, so no loop starts.
		int.TryParse(list.value, out value);
		autoSpins = value;
		if(value>0)
		{
			StartCoroutine(autoSpin());
		}
	}

	private void disableButtonNoFunds()
	{
	}

	private IEnumerator spin()
	{
		yield return new WaitForSeconds(0.1f);
		// Checked after the 0.1 s delay; free spins owed need no funds. A failed check clears
		// spinInProgress so a later tap can try again.
		if(bet > Gracz.Instance.Balance && freeSpins <=0)
		{
			DialogWindowManager.Instance.ShowNoFoundsDialog();
			spinInProgress = false;
			yield break;
		}
		spinning = true;
		doubleUpButton.gameObject.SetActive(false);
		spinButton.isEnabled = false;
		autoSpinButton.isEnabled = false;
		
		// Buttons stay disabled until innerSpin ends, including any 2 s bonus wait inside it.
		yield return StartCoroutine (innerSpin());
		spinning = false;
		autoSpinButton.isEnabled = true;
		spinButton.isEnabled = true;
		disableButtonNoFunds();
	}
	
	private IEnumerator autoSpin()
	{
		// For the whole run the auto-spin button is off and the spin button shows the cancel
		// sprite.
		autoSpinButton.isEnabled = false;
		setSprite(spinButton, "cancelauto");
		while(autoSpins >0)
		{
			// Holds the loop while a double-up or bonus game is open.
			while(pauseAutoSpin)
			{
				yield return new WaitForSeconds(Time.deltaTime);
			}
			yield return new WaitForSeconds(1f);
			// A double-up opened during that second holds the loop again before the next spin.
			if(pauseAutoSpin)
				continue;
			doubleUpButton.gameObject.SetActive(false);
			autoSpins--;
			// The run stops when the balance cannot cover the bet and no free spins are owed.
			if(Gracz.Instance.Balance < bet && freeSpins == 0)
			{
				break;
			}
			
			// Waits until the reel renderer clears its waitForAutoSpinAnim flag before starting
			// the next spin.
			while(reelRenderer.GetComponent<ReelRenderer>().waitForAutoSpinAnim)
			{
				yield return new WaitForSeconds(Time.deltaTime);
			}
			yield return StartCoroutine(innerSpin());
			yield return new WaitForSeconds(1f);
		}
		autoSpins = 0;
		spinButton.isEnabled = true;
		autoSpinButton.isEnabled = true;
		setSprite(spinButton, "spin");
		disableButtonNoFunds();
	}
	
	private IEnumerator innerSpin()
	{
		hideSprites ();
		int bet = this.bet;
		// A paid spin charges the stake up front; a free spin charges nothing and uses up one free
		// spin instead.
		if(freeSpins <= 0)
		{
			Gracz.Instance.Balance -= bet;
			Gracz.Instance.CurrentBet = bet;
			Gracz.Instance.BetPlayed();

		}
		
		if(freeSpins > 0)
		{
			freeSpins--;
		}
		Gracz.Instance.AddExperience(bets[betIndex].BetExp);
		win = 0;
		
		// The free-spin count passed here has already been lowered for this spin.
		SpinResult spinResult = slotsGame.Spin(freeSpins);
		
		yield return StartCoroutine(startSpinning(spinResult));
		
		// Payback is scaled by whole hundreds of the stake through integer division: a bet of 250
		// gives modif 2, so a Payback of 15 pays 30, and any bet below 100 pays 0.
		int modif = this.bet / 100;
		int payback = spinResult.Payback * modif;
		win = payback;
		if(payback>0)
		{
			doubleUpButton.gameObject.SetActive(true);
			inGameController.RefreshButtons();
			// Credited at once, so a later double-up only settles the difference.
			Gracz.Instance.Balance += payback;
			Gracz.Instance.AddExperience(Settings.GetBetExp(payback, betIndex));
			Gracz.Instance.CurrentWin = payback;

		}
		Gracz.Instance.CommitToCloud(false);
		// Started without waiting, so the banners play alongside the bonus delay and the free-spin
		// update.
		StartCoroutine(printWinSprite(spinResult));
		
		// The 2 s wait happens for any non-null BonusPosition, even though startBonusGame starts
		// nothing for fewer than three bonus symbols.
		if(spinResult.BonusPosition!=null)
		{
			yield return new WaitForSeconds(2.000f);
			startBonusGame(spinResult);
		}

		// New free spins add to any still owed, and the container stays shown while any remain.
		freeSpins += getFreeSpins(spinResult.ScatterPosition);
		if(freeSpins > 0){
			freeSpinContainer.SetActive(true);
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<FREESPINS_WIN_ACHIEVEMENT_ID>");
			}
		}
		
		else
			freeSpinContainer.SetActive(false);
		
	}
	
	private IEnumerator startSpinning(SpinResult result)
	{
		// Cleared as soon as the renderer's Spin coroutine ends, before the payout, banners and
		// bonus are handled.
		spinInProgress = true;
		ReelRenderer renderer = reelRenderer.GetComponent<ReelRenderer>();
		bool isAuto = false;
		if(autoSpins>0){
			isAuto = true;

		}
		yield return StartCoroutine(renderer.Spin(result,isAuto));
		spinInProgress = false;
	}
	
	private void hideSprites()
	{
		waitTime = 0;
		skipSprites =true;
	}
	
	private int getFreeSpins(List<ReelPosition> scatterPosition)
	{
		// Scatter count maps to free spins: 3 gives 5, 4 gives 10 and 5 gives 20; null or any
		// other count gives 0.
		if(scatterPosition!=null)
		switch(scatterPosition.Count)
		{
		case 3: return 5;
		case 4: return 10;
		case 5: return 20;
		}
		return 0;
	}
	
	private void startBonusGame(SpinResult spinResult)
	{
		hideSprites();
		
		if(spinResult.BonusPosition!=null)
		{
			int bonus = spinResult.BonusPosition.Count;
			// Fewer than three bonus symbols start nothing, and more than five are capped, so
			// seven play as five.
			if(bonus < 3)
				return;
			
			if(bonus >5)
				bonus = 5;

			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayBonusWinnedSound();
			}
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<BONUS_WIN_ACHIEVEMENT_ID>");
			}
			pauseAutoSpin = true;
			GameObject bonusGame = Instantiate(bonusGameContainer);
			bonusGame.transform.SetParent(Ekran.transform);
			bonusGame.transform.localScale = Vector3.one;
			bonusGame.transform.localPosition = Vector3.zero;
			// Bonus winnings are added on top of the spin payout; pauseAutoSpin is released only
			// when the bonus game reports back.
			bonusGame.GetComponent<BonusGameController>().AddCallback(bonus, (result) => {
				Gracz.Instance.Balance += result;
				Gracz.Instance.AddPointsFromBonus(result);
				Gracz.Instance.CommitToCloud(true);
				pauseAutoSpin = false;
			});
			inGameController.RefreshButtons();
		}
	}
	
	private IEnumerator printWinSprite(SpinResult spinResult)
	{
		float screenTime = 2f;
		// Cleared here so that only a hideSprites call made after this point can suppress the
		// free-spins banner.
		skipSprites = false;
		// Nothing shows when the spin paid nothing and landed no scatters.
		if(spinResult.Payback==0 && spinResult.ScatterPosition ==null)
			yield break;
		
		int modif = this.bet / 100;
		int payback = spinResult.Payback * modif;
		
		bool five = false;
		bool wall = false;
		
		foreach(PayingGroup group in spinResult.PayingGroups)
		{
			if(group.Count == 5 && group.WildPositions.Count==0)
			{
				five = true;
				break;
			}
		}
		
		// wall needs every paying group to have five symbols and no wilds; the first group that
		// does not clears it, and an empty list leaves it false.
		foreach(PayingGroup group in spinResult.PayingGroups)
		{
			if(group.Count == 5 && group.WildPositions.Count==0)
			{
				wall = true;
			}
			else{
				wall = false;
				break;
			}
		}
		
		// Only one banner plays, in this order: wall, five of a kind, big win for 2 up to under 4
		// times the bet, mega win for 4 times or more, otherwise just the win sound. With a bet of
		// 100, a payout of 300 is big and 400 is mega.
		if(wall)
		{
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayWinSound(WinSoundsClips.WALL);
			}
			yield return StartCoroutine (winInfoSprite.showWall());
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<WALL_ACHIEVEMENT_ID>");
			}
			
		}
		else if(five)
		{
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayWinSound(WinSoundsClips.FIVE_KIND);
			}
			yield return StartCoroutine (winInfoSprite.showFiveOfAKind());
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<FIVE_OF_A_KIND_ACHIEVEMENT_ID>");
			}
		}
		else if(payback>= this.bet*2 && payback<this.bet*4 )
		{
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayWinSound(WinSoundsClips.BIG_WIN);
			}
			yield return StartCoroutine (winInfoSprite.showBigWin());
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<BIG_WIN_ACHIEVEMENT_ID>");
			}
		}
		else if(payback>= this.bet*4)
		{
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayWinSound(WinSoundsClips.MEGA_WIN);
			}
			yield return StartCoroutine (winInfoSprite.showMegaWin());
			if(AchievementsManager.Instance!=null)
			{
				AchievementsManager.Instance.ReportOneShootAchievement("<MEGA_WIN_ACHIEVEMENT_ID>");
			}
		}
		else{
			
			if(SoundManager.Instance!=null)
			{
				SoundManager.Instance.PlayWinSound(WinSoundsClips.WIN);
			}
		}
		
		
		// The free-spins banner follows the win banner unless hideSprites ran in the meantime.
		if(spinResult.ScatterPosition!=null && !skipSprites)
		{
			yield return StartCoroutine (winInfoSprite.showFreeSpins());
		}
	}

	private void setSprite(UIButton button, string spriteName)
	{
		// Width and height are read before the sprite names change and written back afterwards, so
		// the button keeps its size.
		UIWidget widget = button.GetComponent<UIWidget>();
		int height = widget.height;
		int width = widget.width;
		
		button.normalSprite = spriteName;
		button.hoverSprite = spriteName;
		button.pressedSprite = spriteName;
		
		widget.height = height;
		widget.width = width;
	}
	
	/// <summary>
	/// Counts down frame by frame; hideSprites zeroing waitTime ends the wait early.
	/// </summary>
	private IEnumerator waitForSecondsOrPress(float seconds)
	{
		waitTime = seconds;
		while(waitTime>0)
		{
			waitTime -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
	}
}
