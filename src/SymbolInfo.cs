/// <summary>
/// Holds one symbol's probabilities and its payouts; the paytable reads Revenue as the 2-to-5 match
/// payouts.
/// </summary>
public class SymbolInfo
{
	private int[] probs;
	private int[] revenue;

	public SymbolInfo (int[] probs, int[] revenue)
	{
		Probability = probs;
		Revenue = revenue;
	}

	public int[] Probability {
		get {
			return probs;
		}
		private set {
			probs = value;
		}
	}

	public int[] Revenue {
		get {
			return revenue;
		}
		private set {
			revenue = value;
		}
	}
}
