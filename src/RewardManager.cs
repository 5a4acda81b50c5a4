/*
 * Builds a fixed reward pool once, in the static constructor, then returns a randomly picked entry
 * on each call. The pool holds ten diamond and ten lucky-tap entries, then coin entries from a
 * list helper.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RewardManager
{
	public enum RewardType
	{
		Diamond=0, Lucky, Coins
	}

	static List<Reward> rewardMap;

	static RewardManager ()
	{
		rewardMap = new List<Reward> ();
		for( int i=0; i<10; i++)
		{
			// cal diamond reward
			int amount = new RandomGenerator().GetInt() % 2;
			// Any remainder of zero or below becomes 1, so no entry is worth nothing.
			if( amount <= 0)
				amount = 1;
			rewardMap.Add( new Reward( RewardType.Diamond, amount ));

			// cal lucky tap reward
			amount = new RandomGenerator().GetInt() % 5;
			if( amount <= 0)
				amount = 1;
			rewardMap.Add( new Reward( RewardType.Lucky, amount ));
		}
		// cal coin rewards
		List<int> coins = new RandomGenerator().GetListWithNoRepetition (80, 50, 200);
		foreach( int coinVal in coins )
		{
			rewardMap.Add( new Reward( RewardType.Coins, coinVal ));
		}
	}

	public static void GetRandomReward( int pLvl, out RewardType type, out float amount )
	{
		int rVal = new RandomGenerator().GetInt() % rewardMap.Count;
		Reward reward = rewardMap [ rVal ];
		type = reward.Type;
		// Only coins scale with level: a coin entry of 120 at pLvl 3 gives 360.
		if (type == RewardType.Coins)
		{
			amount = reward.Amount * pLvl;
		} else {
			amount = reward.Amount;
		}
	}

	class Reward
	{
		public Reward( RewardType type, float amount )
		{
			Type = type;
			Amount = amount;
		}

		public RewardType Type
		{ get; set; }

		public float Amount
		{ get; set; }
	}
}
