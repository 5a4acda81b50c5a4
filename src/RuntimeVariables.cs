/*
 * Keeps per-player activity counters, each with a running total and a current-day value. Each Add
 * method raises both the total and the day value. The time methods also raise overall game time,
 * so one slots tick counts toward both slots and game time. CheckDate resets the day values
 * whenever the stored day differs from today. That reset also clears the claimed daily-task flags
 * on Gracz.Instance, so claims last one calendar day.
 */
using UnityEngine;
using Parse;
using System;


[Serializable]
public class RuntimeVariables
{
	/// <summary>
	/// A fresh instance holds default(DateTime), so its first CheckDate always resets the daily
	/// counters.
	/// </summary>
	public DateTime CurrentDay;
	
	public int GameTimeTotal;
	public int GameTimeCurrentDay;
	
	public int SlotsTimeTotal;
	public int SlotsTimeCurrentDay;
	
	public int BlackJackTimeTotal;
	public int BlackJackTimeCurrentDay;
	
	public int PokerTimeTotal;
	public int PokerTimeCurrentDay;
	
	public int BingoTimeTotal;
	public int BingoTimeCurrentDay;
	
	public float DiamondsTotal;
	public float DiamondsCurrentDay;
	
	public float WinnedBalanceTotal;
	
	public float LuckyTotal;
	public float LuckyCurrenyDay;
	
	public int SpinsTotal;
	public int BlackJackGamesTotal;
	public int PokerGamesTotal;
	public int BingoGamesTotal;
	
	public int WheelOfFortuneTotalUse;
	public int TreasureChestTotalUse;
	public int SafeTotalUse;
	
	public int SpinsCurrentDay;
	public int BlackJackGamesCurrentDay;
	public int PokerGamesCurrentDay;
	public int BingoGamesCurrentDay;
	
	public int WheelOfFortuneCurrentDayUse;
	public int TreasureChestCurrentDayUse;
	public int SafeCurrentDayUse;
	
	public float WinnedBalanceCurrentDay;
	
	public void CheckDate()
	{
		// DateTime.Today carries a midnight time, so only a value stored by this method matches.
		// Any other day, earlier or later, triggers a reset.
		if(DateTime.Compare(CurrentDay,DateTime.Today)==0)
		{
		}
		else
		{
			CurrentDay = DateTime.Today;
			
			ResetDailyCounters();
		}
	}
	
	public void AddDiamond(float diamonds)
	{
		DiamondsTotal+=diamonds;
		DiamondsCurrentDay+=diamonds;
	}
	
	public void AddLucky(float lucky)
	{
		LuckyTotal+=lucky;
		LuckyCurrenyDay+=lucky;
	}
	
	public void AddGameTime()
	{
		GameTimeTotal++;
		GameTimeCurrentDay++;
	}
	
	/// <summary>
	/// One call adds 1 to SlotsTimeTotal, SlotsTimeCurrentDay, GameTimeTotal and
	/// GameTimeCurrentDay.
	/// </summary>
	public void AddSlotsTime()
	{
		SlotsTimeTotal++;
		SlotsTimeCurrentDay++;
		
		AddGameTime();
	}
	
	public void AddBJTime()
	{
		BlackJackTimeTotal++;
		BlackJackTimeCurrentDay++;
		
		AddGameTime();
	}
	
	public void AddPokerTime()
	{
		PokerTimeTotal++;
		PokerTimeCurrentDay++;
		
		AddGameTime();
	}
	
	public void AddBingoTime()
	{
		BingoTimeTotal++;
		BingoTimeCurrentDay++;
		
		AddGameTime();
	}
	
	/// <summary>
	/// Counts spins, not slots time, and leaves game time unchanged.
	/// </summary>
	public void AddSlotsGames()
	{
		SpinsTotal++;
		SpinsCurrentDay++;
	}
	
	public void AddBJGames()
	{
		BlackJackGamesTotal++;
		BlackJackGamesCurrentDay++;
	}
	
	public void AddPokerGames()
	{
		PokerGamesTotal++;
		PokerGamesCurrentDay++;
	}
	
	public void AddBingoGames()
	{
		BingoGamesTotal++;
		BingoGamesCurrentDay++;
	}
	
	public void AddWheelOfFortuneSpins()
	{
		WheelOfFortuneTotalUse++;
		WheelOfFortuneCurrentDayUse++;
	}
	
	public void AddSafeOpened()
	{
		SafeTotalUse++;
		SafeCurrentDayUse++;
	}
	
	public void AddTreasureChestOpened()
	{
		TreasureChestTotalUse++;
		TreasureChestCurrentDayUse++;
	}
	
	public void ResetDailyCounters()
	{
		// Totals are left untouched; only current-day values go back to zero.
		GameTimeCurrentDay = 0;
		SlotsTimeCurrentDay = 0;
		BlackJackTimeCurrentDay = 0;
		PokerTimeCurrentDay = 0;
		BingoTimeCurrentDay = 0;
		
		DiamondsCurrentDay = 0;
		
		LuckyCurrenyDay = 0;
		
		SpinsCurrentDay = 0;
		BlackJackGamesCurrentDay = 0;
		PokerGamesCurrentDay = 0;
		BingoGamesCurrentDay = 0;
		
		WheelOfFortuneCurrentDayUse = 0;
		TreasureChestCurrentDayUse = 0;
		SafeCurrentDayUse = 0;
		
		WinnedBalanceCurrentDay = 0;


		// Requires Gracz.Instance to exist; afterwards every task can be claimed again that day.
		Array.Clear(Gracz.Instance.CompletedDailyTasks,0,Gracz.Instance.CompletedDailyTasks.Length);
	}
}
