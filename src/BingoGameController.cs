/*
 * Runs a bingo round against four computer players. StartButton takes the bet, deals 5×5 cards to
 * the player and to each CPU, gets the 75 numbers in draw order, and starts startRandomizing. That
 * coroutine records each drawn number in generatedNumbersBitField and shows it through
 * NumbersBarController and NumbersMapController. The player marks numbers with ToggleNumber and
 * claims with BingoButton, while each CPU marks every drawn number in processCPUS; checkPaths
 * judges both. The shared generate flag ends the round: showWin or showLose clears it, which stops
 * further draws and CPU checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;
using UnityEngine.SceneManagement;


public class BingoGameController : GameBase
{
	/// <summary>
	/// Seconds between draws when Is3Dmode is true, and the delay before each CPU checks its card.
	/// </summary>
	private static readonly float GENERATION_SPEED = 3f;
	private static readonly float GENERATION_SPEED_VR = 5f;

    // Use this for initialization
	void Start () 
	{   
		GameAnalitics.LogSceneLoad( SceneManager.GetActiveScene().name );
	}

	public override void Setup(int i)
    {
        Debug.Log(i);
    }

	new void OnEnable()
	{
		base.OnEnable();
		// Each time the object is enabled, the stake goes back to entry 4 of Settings.GAME_BETS;
		// StartButton charges that entry and showWin pays from it.
		betIndex = 4;
	}

	new void OnDisable()
	{
		base.OnDisable();
	}

	#region fields


	public InGameController inGC;
	public NumbersBarController numbersBar;
	public NumbersMapController numbersMap;
	public BingoCardController bingoCard;
	public GameObject resultContainer;
	public GameObject startButton;
	public GameObject bingoButton;
	public UILabel winLabel;
		
	/// <summary>
	/// True while a round runs; startRandomizing, processCPUS and BingoButton check it, and showWin
	/// or showLose clear it.
	/// </summary>
	private bool generate;
	private int betIndex = 4;
	public float Game_Price = 0;
	private BingoPlayer bingoPlayer;
	private BingoPlayer[] cpus;
	/// <summary>
	/// Bit n-1 is set once number n has been drawn this round; StartButton clears it and
	/// startRandomizing fills it.
	/// </summary>
	private BitArray generatedNumbersBitField = new BitArray (75);

	#endregion

	#region pageMethods

	
	/// <summary>
	/// Takes a number from 1 to 75; outside that range, BitArray.Get throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public bool CheckNumber(int number){
		return generatedNumbersBitField.Get(number-1);
	}
	
	/// <summary>
	/// Returns the mark the number had before, so true means it was just unmarked; bingoPlayer
	/// exists only after StartButton has run.
	/// </summary>
	public bool ToggleNumber(int number){
		return bingoPlayer.ToggleNumber (number);
	}

  

	public void StartButton(){
		if (SoundManager.Instance != null) {
			SoundManager.Instance.PlaySpinButtonSound();
		}
		if (Singleton<Gracz>.Instance.Balance < Settings.GAME_BETS [betIndex].Bet) {
			DialogWindowManager.Instance.ShowNoFoundsDialog ();
			return;
		} 
		Singleton<Gracz>.Instance.Balance -= Settings.GAME_BETS [betIndex].Bet;
		Singleton<Gracz>.Instance.CurrentBet = Settings.GAME_BETS [betIndex].Bet;
        Singleton<Gracz>.Instance.BetPlayed();
		bingoButton.SetActive (true);
		startButton.SetActive(false);
		generatedNumbersBitField.SetAll (false);
		generate = true;
		// Stops the previous round's draw, CPU and result coroutines so that none of them touches
		// the new round.
		StopAllCoroutines ();
		bingoCard.CleanUp ();
		numbersBar.CleanUp ();
		numbersMap.CleanUp ();
		var rand = new RandomGenerator ();
		var cardNumbers = generateCardNumbers (rand);
		this.bingoCard.Setup (cardNumbers);
		this.numbersMap.Setup ();
		this.bingoPlayer = new BingoPlayer ("Player", cardNumbers);
		this.cpus = new BingoPlayer[] {
			new BingoPlayer ("CPU1", generateCardNumbers (rand)),
			new BingoPlayer ("CPU2", generateCardNumbers (rand)),
			new BingoPlayer ("CPU3", generateCardNumbers (rand)),
			new BingoPlayer ("CPU4", generateCardNumbers (rand))
		};
		var gameNumbers = generateGameNumbers (rand);
		StartCoroutine (startRandomizing (gameNumbers));
		inGC.RefreshButtons();
	}
	
	public void BingoButton(){
		if (SoundManager.Instance != null) {
			SoundManager.Instance.PlayClickSound();
		}
		// A claim counts only while the round runs, so a won round is paid once.
		if (!this.generate) {
			return;
		}
		// Only the player's own marks are judged; a wrong claim ends the round through
		// showLose(-1), and the stake is not returned.
		bool win = checkPaths (this.bingoPlayer.CardNumbers, this.generatedNumbersBitField, this.bingoPlayer.CardNumbersBitField);
		if (win) {
			StartCoroutine (showWin ());
		}
		else{
			StartCoroutine (showLose (-1));
		}
	}
	#endregion

	#region coroutines
	
	private IEnumerator startRandomizing(int[] gameNumbers){
		this.generate = true;
		// After the last of the 75 draws the coroutine simply ends with generate still true, so a
		// claim can still be made.
		yield return new WaitForSeconds (2f);
		foreach (int num in gameNumbers) {
			if(!this.generate){
				yield break;
			}
			this.generatedNumbersBitField.Set(num - 1, true);
			this.numbersBar.AddNumber(num);
			this.numbersMap.AddNumber(num);
			// One coroutine per CPU per number; each marks the number once and checks the card
			// GENERATION_SPEED seconds later.
			for (int i = 0; i < cpus.Length; i++) {
				StartCoroutine(processCPUS(i, num));
			}
			if(Singleton<Gracz>.Instance.Is3Dmode) {
				yield return new WaitForSeconds(GENERATION_SPEED);
			}
			else{
				yield return new WaitForSeconds(GENERATION_SPEED_VR);
			}
		}
	}
	
	private IEnumerator processCPUS(int i, int number){
		// Runs once while the round runs; a check that wakes after a result screen set generate
		// to false leaves the shown result alone.
		if (this.generate) {
			this.cpus[i].ToggleNumber(number);			
			yield return new WaitForSeconds (GENERATION_SPEED);
			// CPUs mark every drawn number, including ones not on their card, so checkPaths's
			// first test never fails for them.
			var win = checkPaths(this.cpus[i].CardNumbers, this.generatedNumbersBitField, this.cpus[i].CardNumbersBitField);
			if(win && this.generate){
				StartCoroutine(showLose(i));
				yield break;
			}
		}
	}

	private IEnumerator showLose(int cpu){
		this.generate = false;
		string winText = "You lose";
		// -1 means the player's claim failed, so no CPU is named; cpus[1] gives "You lose CPU2
		// wins".
		if(cpu >= 0){
			winText += " " + this.cpus [cpu].Name + " wins";
		}
		this.winLabel.text = winText;
		this.resultContainer.SetActive (true);
		yield return new WaitForSeconds (3f);
		this.resultContainer.SetActive (false);
		this.bingoButton.SetActive (false);
		startButton.SetActive(true);
	}

	private IEnumerator showWin(){
		this.generate = false;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.PlayWinSound(0);
		}
		// The stake was taken in StartButton, so paying twice the bet nets one bet: with a bet of
		// 10 the balance goes -10 then +20.
		Singleton<Gracz>.Instance.Balance += Settings.GAME_BETS [betIndex].Bet * 2;
		Singleton<Gracz>.Instance.CurrentWin = Settings.GAME_BETS[betIndex].Bet * 2;
		Singleton<Gracz>.Instance.AddExperience (Settings.GAME_BETS [betIndex].BetExp * 2);
		Singleton<Gracz>.Instance.CommitToCloud (false);
		this.resultContainer.SetActive (true);
		this.winLabel.text = "You win";
		this.resultContainer.SetActive (true);
		yield return new WaitForSeconds (3f);
		this.resultContainer.SetActive (false);
		this.bingoButton.SetActive (false);
		startButton.SetActive(true);
	}

	#endregion
	
	#region helperMethods
	
	/// <summary>
	/// Row r takes 5 non-repeating numbers from r*15+1 to r*15+15, so row 2 holds values from 31 to
	/// 45; the centre [2,2] then becomes 0, which checkPaths skips.
	/// </summary>
	private int[,] generateCardNumbers(RandomGenerator gen) {
		int[,] cardNumbers = new int[5, 5];
		for (int row = 0; row < cardNumbers.GetLength (0); row++) {
			var values = gen.GetListWithNoRepetition(5, row * 15 + 1, row * 15 + 15);
			for (int currentColumn = 0; currentColumn < cardNumbers.GetLength (1); currentColumn++) {
				cardNumbers [row, currentColumn] = values[currentColumn];
			}
		}
		cardNumbers [2, 2] = 0;
		return cardNumbers;
	}
	
	private int[] generateGameNumbers(RandomGenerator gen) {
		return gen.GetListWithNoRepetition (75, 1, 75).ToArray ();
	}
	
	/// <summary>
	/// A claim fails outright if any marked number has not been drawn. Otherwise a row or column
	/// wins with 5 marked cells, or with 4 for row 2 or column 2, which hold the 0 centre. Both
	/// diagonals cross the centre, so they need only 4.
	/// </summary>
	private bool checkPaths(int[,] cardNumbers, BitArray generatedNumbersBits, BitArray cardNumbersBits) {
		for(int i = 0; i < generatedNumbersBits.Length; i++){
			if(cardNumbersBits[i] && !generatedNumbersBits[i]){
				return false;
			}
		}
		for (int i = 0; i < cardNumbers.GetLength (0); i++) {
			int pathNumbers = 0;
			for (int j = 0; j < cardNumbers.GetLength (1); j++) {
				if(cardNumbers[i, j] > 0 && cardNumbersBits[cardNumbers[i, j]-1]){
					pathNumbers++;
				}
			}
			if(pathNumbers == 5 || (i == 2 && pathNumbers == 4)){
				return true;
			}
		}
		for (int i = 0; i < cardNumbers.GetLength (0); i++) {
			int pathNumbers = 0;
			for (int j = 0; j < cardNumbers.GetLength (1); j++) {
				if(cardNumbers[j, i] > 0 && cardNumbersBits[cardNumbers[j, i]-1]){
					pathNumbers++;
				}
			}
			if(pathNumbers == 5 || (i == 2 && pathNumbers == 4)){
				return true;
			}
		}
		for (int i = 0; i < 2; i++) {
			int pathNumbers = 0;
			for (int j = 0; j < 5; j++) {
				int col = i == 0 ? j : 4 - j;
				if(cardNumbers[j, col] > 0 && cardNumbersBits[cardNumbers[j, col]-1]){
					pathNumbers++;
				}
			}
			if(pathNumbers == 4){
				return true;
			}
		}
		return false;
	}

	#endregion
}

class BingoPlayer {
	
	public BingoPlayer(String name, int[,] cardNumbers){
		this.Name = name;
		this.CardNumbers = cardNumbers;
		this.CardNumbersBitField = new BitArray(75);
	}
	
	public string Name { get; private set; }
	public int[,] CardNumbers { get; private set; }
	public BitArray CardNumbersBitField { get; private set; }

	/// <summary>
	/// Flips the mark and returns the previous value; a second call on the same number undoes the
	/// first.
	/// </summary>
	public bool ToggleNumber(int number){
		var current = this.CardNumbersBitField.Get(number - 1);
		this.CardNumbersBitField.Set (number - 1, !current);
		return current;
	}
}

#region inGameControllers

public class NumbersBarController: MonoBehaviour {

	#region fields
	public GameObject numberPrefab;
	#endregion
	
	#region pageMethods
	public void AddNumberMenu(int number){

	}

	/// <summary>
	/// Letter by range: 1–15 B, 16–30 I, 31–45 N, 46–60 G, 61 and up O; so 47 gives G, which also
	/// names the background sprite.
	/// </summary>
	public void AddNumber(int number){
		string name = "B";
		if (number >= 61) {
			name = "O";
		}else if (number >= 46) {
			name = "G";
		} else if (number >= 31) {
			name = "N";
		} else if(number >= 16){
			name = "I";
		}
		var go = NGUITools.AddChild (this.gameObject, this.numberPrefab);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		var barWidth = GetComponent <UIWidget>().width;
		var height = GetComponent <UIWidget>().height;
		go.GetComponent<UIWidget>().height = height;
		go.GetComponent<UIWidget>().width = height;
		var label = go.transform.FindChild ("Number").GetComponent<UILabel>();
		label.text = number.ToString ();
		label = go.transform.FindChild ("Letter").GetComponent<UILabel>();
		label.text = name;
		var sprite = go.transform.FindChild ("Background").GetComponent<UISprite>();
		sprite.spriteName = name;

		UIWidget widget = go.GetComponent <UIWidget>();
		
		TweenPosition tw = null;
		
		// Move the old
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			
			// Grab the existing TweenPosition component
			tw = child.GetComponent<TweenPosition> ();
			tw.ResetToBeginning ();
			
			tw.from = new Vector3 (tw.from.x + widget.width, tw.from.y);
			tw.to = new Vector3 (tw.to.x + widget.width, tw.to.y);
			tw.PlayForward ();
		}

		tw = go.GetComponent<TweenPosition> ();

		// The new tile enters from half off the left edge: with a bar 500 wide and tiles 40 wide,
		// it moves from x = -270 to x = -230.
		tw.from = new Vector3 (-barWidth / 2f - widget.width / 2f, 0);
		tw.to = new Vector3 (-barWidth / 2f + widget.width / 2f, 0);
		tw.PlayForward ();
	}

	public void CleanUp(){
		var toClear = new List<GameObject> ();
		foreach (Transform item in this.transform) {
			toClear.Add (item.gameObject);
		}
		toClear.ForEach (delegate(GameObject obj) {
			Destroy (obj);
		});
	}
	#endregion
}
public class NumbersMapController: MonoBehaviour {
	#region fields
	public GameObject numberPrefab;
	#endregion

	#region pageMethods
	/// <summary>
	/// Creation order runs 1, 16, 31, 46, 61, 2, 17 and so on, one number per letter in each group
	/// of five; AddNumber's index depends on this order.
	/// </summary>
	public void Setup(){
		var table = this.transform.FindChild("Table").GetComponent<UITable>();
		var widget = GetComponent <UIWidget>();
		
		var width = widget.width;
		var height = widget.height;
		for(int i = 1; i <= 15; i++){
			for(int j = 0; j < 5; j++){
				var go = NGUITools.AddChild(table.gameObject, this.numberPrefab);
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIWidget>().width = width / 5;
				go.GetComponent<UIWidget>().height = height / 15;
				var label = go.transform.FindChild ("Number").GetComponent<UILabel>();
				label.text = (j * 15 + i).ToString ();
			}
		} 
		table.Reposition();
	}

	public void CleanUp(){
		var table = this.transform.FindChild("Table").GetComponent<UITable>();
		var toClear = new List<GameObject> ();
		foreach (Transform item in table.transform) {
			toClear.Add (item.gameObject);
		}
		toClear.ForEach (delegate(GameObject obj) {
			Destroy (obj);
		});
	}

	public void AddNumber(int number){
		var table = this.transform.FindChild ("Table").GetComponent<UITable> ();
		// Column is the letter (1–5) and row is the place within it (1–15): 47 gives column 4, row
		// 2, and index (2-1)*5+3 = 8, the cell Setup labelled 3*15+2.
		int column = (int)(Mathf.Ceil ((float)number / 15));
		int row = (number - (column - 1) * 15);
		int index = ((row - 1) * 5) + (column - 1);
		var go = table.GetChildList () [index];
		var sprite = go.transform.FindChild ("Background").GetComponent<UISprite>();
		sprite.color = Color.red;
	}
	#endregion
}

#endregion
