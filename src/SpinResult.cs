/*
 * Carries one spin's outcome from SlotsGame to the controller and reel renderer: the symbol grid,
 * base Payback, paying groups, scatter positions and bonus positions, all fixed once built. The
 * controller treats a null ScatterPosition or BonusPosition as none landed.
 */
using System.Collections.Generic;

public class SpinResult
{
	public SpinResult (List<List<Symbol>> reel, int payback, List<PayingGroup> payingGroups, List<ReelPosition> scatterPosition, PayingGroup bonusPosition)
	{
		Reel = reel;
		Payback = payback;
		PayingGroups = payingGroups;
		ScatterPosition = scatterPosition;
		BonusPosition = bonusPosition;
	}
	
	public List<List<Symbol>> Reel
	{
		get;
		private set;
	}
	
	public int Payback
	{
		get;
		private set;
	}
	
	public List<PayingGroup> PayingGroups
	{
		get;
		private set;
	}
	
	public List<ReelPosition> ScatterPosition
	{
		get;
		private set;
	}
	
	public PayingGroup BonusPosition
	{
		get;
		private set;
	}
}
