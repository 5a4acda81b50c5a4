/// <summary>
/// Plain data row pairing a bet amount with its experience value and required level.
/// </summary>
public class GameBets {

	public GameBets() {
	}

	public GameBets(int bet, int betExp, int reqLevel) {
		Bet = bet;
		BetExp = betExp;
		ReqLevel = reqLevel;
	}

	public int Bet { get; set; }
	public int BetExp { get; set; } 
	public int ReqLevel { get; set; } 
}
