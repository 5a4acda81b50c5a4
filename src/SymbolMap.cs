/*
 * Holds six fixed symbol tables, built once by the static constructor and chosen by index 0 to 5.
 * Each table maps the same twelve symbol names to five per-reel weights and a four-entry Revenue
 * array. VirtualReel expands the weights into reel strips, GetRevenue reads the payouts and
 * GetRandomSymbol draws without weights. Callers that pick keys by position expect BONUS at 10,
 * SCATTER at 11, and LM, WS, WILD, BONUS, SCATTER as the last five, which holds in every table as
 * inserted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


/**
 * The probability of appear each symbol in the reel 
 * (greater the number grater the probability of the symbol to appear and vice versa]
 */
public static class SymbolMap
{
		/// <summary>
		/// VirtualReel compares Symbol.Name with these strings to find the special symbols, so the
		/// tables use them for those entries.
		/// </summary>
		public static readonly string WILD = "WILD";
		public static readonly string BONUS = "BONUS";
		public static readonly string SCATTER = "SCATTER";

		// ===============================================
		// List with game symbols
		// ===============================================
		private static Dictionary<Symbol, SymbolInfo>[] map = new Dictionary<Symbol, SymbolInfo>[6];
		/// <summary>
		/// One key array per table, at the same index as map, filled by Keys.CopyTo right after
		/// each table is stored; GetRandomSymbol draws from it.
		/// </summary>
		private static List<Symbol[]> symbols = new List<Symbol[]>();

		// ===============================================
		// Scatter map in order to get the number of spins
		// ===============================================
		public static Dictionary<int, int> scatterMap = new Dictionary<int, int> ();

		// ===============================================
		// Generator to get random numbers
		// ===============================================
		static RandomGenerator gen = new RandomGenerator();

		/// <summary>
		/// Runs once before SymbolMap is first used and fills map[0] to map[5] in order; scatterMap
		/// is filled between the first and the second table.
		/// </summary>
		static SymbolMap()
		{
				// ===============================================
				// Fill the List of symbols
				// ===============================================
				Dictionary<Symbol, SymbolInfo> map1 = new Dictionary<Symbol, SymbolInfo> ();
				// The first array holds one weight per reel, for five reels, and VirtualReel adds
				// this symbol to reel 0 ten times. Reel 0's weights in this table sum to 41, so it
				// fills 10 of that reel's 41 entries. The second array is the Revenue returned by
				// GetRevenue.
				map1 [new Symbol("SF", "s1")] = new SymbolInfo (new int[]{10,9,8,10,10} ,new int[]{ 0,2,15,100 });
				map1 [new Symbol ("SG", "s2")] = new SymbolInfo (new int[]{ 8,8,6,8,8 } ,new int[]{ 0,2,20,125 });
				map1 [new Symbol ("CL", "s3")] = new SymbolInfo (new int[]{ 5,5,5,5,5 } ,new int[]{ 0,4,25,150 });
				map1 [new Symbol ("TU", "s4")] = new SymbolInfo (new int[]{ 3,2,3,3,4 } ,new int[]{ 0,6,40,200 });
				map1 [new Symbol ("LH", "s5")] = new SymbolInfo (new int[]{ 2,2,2,2,2 } ,new int[]{ 0,8,50,250 });
				map1 [new Symbol ("BO", "s6")] = new SymbolInfo (new int[]{ 1,1,2,1,1 } ,new int[]{ 0,25,75,400 });
				map1 [new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 1,1,1,1,1 } ,new int[]{ 0,25,100,500 });
				map1 [new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 1,1,1,2,1 } ,new int[]{ 2,40,200,750 });
				map1 [new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 1,1,1,2,1 } ,new int[]{ 5,100,500,1000 });
				// WILD is the only special symbol with payouts; BONUS and SCATTER have all-zero
				// Revenue arrays in this table and in every later one.
				map1 [new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 5,5,7,3,4 } ,new int[]{ 10,100,1000,5000 });
				map1 [new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 3,1,1,1,1 } ,new int[]{ 0,0,0,0 });
				map1 [new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 1,1,1,1,1 } ,new int[]{ 0,0,0,0 });

				map[0] = map1;
				// Sized by Count, twelve here, so CopyTo fills the array exactly from position 0.
				symbols.Add(new Symbol[map1.Count]);
				map1.Keys.CopyTo (symbols [0], 0);

				// ===============================================
				// Fill Scatter Map
				// ===============================================
				scatterMap [3] = 5;
				// Only the counts 3, 4 and 5 are keys; reading any other count through the indexer
				// throws KeyNotFoundException.
				scatterMap [4] = 10;
				scatterMap [5] = 20;

				// ===============================================
				// Fill the List of symbols
				// ===============================================
				Dictionary<Symbol, SymbolInfo> map2 = new Dictionary<Symbol, SymbolInfo> ();
				// Uses the same names and insertion order as the first table, with different
				// weights and payouts; reel 0 here sums to 9+6+3+2+2+2+2+2+1+4+1+2 = 36.
				map2 [new Symbol("SF", "s1")] = new SymbolInfo (new int[]{9,8,7,9,7} ,new int[]{ 0,5,30,150 });
				map2 [new Symbol ("SG", "s2")] = new SymbolInfo (new int[]{ 6,6,4,6,5 } ,new int[]{ 0,5,30,200 });
				map2 [new Symbol ("CL", "s3")] = new SymbolInfo (new int[]{ 3,4,3,4,3 } ,new int[]{ 0,5,30,250 });
				map2 [new Symbol ("TU", "s4")] = new SymbolInfo (new int[]{ 2,2,4,2,2 } ,new int[]{ 0,10,50,250 });
				map2 [new Symbol ("LH", "s5")] = new SymbolInfo (new int[]{ 2,2,3,4,2 } ,new int[]{ 0,10,50,500 });
				map2 [new Symbol ("BO", "s6")] = new SymbolInfo (new int[]{ 2,2,3,2,3 } ,new int[]{ 1,25,100,500 });
				map2 [new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 2,2,2,3,4 } ,new int[]{ 1,25,100,500 });
				map2 [new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 2,2,1,1,4 } ,new int[]{ 2,40,200,750 });
				map2 [new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 1,1,1,1,2 } ,new int[]{ 5,100,500,1000 });
				map2 [new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 4,5,8,2,4 } ,new int[]{ 0,100,1000,5000 });
				map2 [new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 1,2,1,1,1 } ,new int[]{ 0,0,0,0 });
				map2 [new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 2,2,1,1,1 } ,new int[]{ 0,0,0,0 });

				map[1] = map2;
				symbols.Add(new Symbol[map2.Count]);
				map2.Keys.CopyTo (symbols [1], 0);

				Dictionary<Symbol, SymbolInfo> map3 = new Dictionary<Symbol, SymbolInfo> ();
				// From this table on SG is inserted first and SF sixth, while the second
				// constructor argument still runs s1 to s12 by position. BONUS and SCATTER stay at
				// positions 10 and 11.
				map3[new Symbol ("SG", "s1")] = new SymbolInfo (new int[]{ 4,7,5,5,3 }, new int[]{ 1,5,15,100 });
				map3[new Symbol ("CL", "s2")] = new SymbolInfo (new int[]{ 4,3,5,3,3 }, new int[]{ 1,8,20,100 });
				map3[new Symbol ("TU", "s3")] = new SymbolInfo (new int[]{ 3,4,3,4,5 }, new int[]{ 2,10,25,125 });
				map3[new Symbol ("LH", "s4")] = new SymbolInfo (new int[]{ 3,3,5,6,5 }, new int[]{ 2,12,30,150 });
				map3[new Symbol ("BO", "s5")] = new SymbolInfo (new int[]{ 6,6,5,5,6 }, new int[]{ 3,15,40,200 });
				map3[new Symbol ("SF", "s6")] = new SymbolInfo (new int[]{ 5,5,5,4,5 }, new int[]{ 3,15,50,250 });
				map3[new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 6,5,4,5,6 }, new int[]{ 4,20,60,300 });
				map3[new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 5,4,5,4,6 }, new int[]{ 4,20,30,400 });
				map3[new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 3,2,1,4,1 }, new int[]{ 5,30,100,500 });
				map3[new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 4,5,5,1,4 }, new int[]{ 6,40,200,1000 });
				map3[new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 2,1,1,1,1 }, new int[]{ 0,0,0,0 });
				map3[new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 1,1,1,3,1 }, new int[]{ 0,0,0,0 });

				map[2] = map3;
				symbols.Add(new Symbol[map3.Count]);
				map3.Keys.CopyTo (symbols [2], 0);

				Dictionary<Symbol, SymbolInfo> map4 = new Dictionary<Symbol, SymbolInfo> ();
				map4[new Symbol ("SG", "s1")] = new SymbolInfo (new int[]{ 7,7,7,5,3 }, new int[]{ 1,5,15,75 });
				map4[new Symbol ("CL", "s2")] = new SymbolInfo (new int[]{ 5,4,3,3,8 }, new int[]{ 1,5,20,100 });
				map4[new Symbol ("TU", "s3")] = new SymbolInfo (new int[]{ 5,5,5,3,3 }, new int[]{ 1,6,30,150 });
				map4[new Symbol ("LH", "s4")] = new SymbolInfo (new int[]{ 4,4,4,4,2 }, new int[]{ 2,8,40,200 });
				map4[new Symbol ("BO", "s5")] = new SymbolInfo (new int[]{ 3,4,4,4,4 }, new int[]{ 2,10,50,250 });
				map4[new Symbol ("SF", "s6")] = new SymbolInfo (new int[]{ 3,4,4,3,4 }, new int[]{ 3,15,75,300 });
				map4[new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 2,3,3,2,2 }, new int[]{ 3,20,100,400 });
				map4[new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 3,4,2,3,4 }, new int[]{ 4,30,150,500 });
				map4[new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 4,3,1,6,2 }, new int[]{ 4,40,200,2000 });
				map4[new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 3,5,4,4,1 }, new int[]{ 5,50,400,4000 });
				map4[new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 1,1,1,3,6 }, new int[]{ 0, 0, 0, 0 });
				map4[new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 2,2,2,2,5 }, new int[]{ 0, 0, 0, 0 });

				map[3] = map4;
				symbols.Add(new Symbol[map4.Count]);
				map4.Keys.CopyTo (symbols [3], 0);

				Dictionary<Symbol, SymbolInfo> map5 = new Dictionary<Symbol, SymbolInfo> ();
				map5[new Symbol ("SG", "s1")] = new SymbolInfo (new int[]{ 7,7,7,7,7 }, new int[]{ 0,2,4,8 });
				map5[new Symbol ("CL", "s2")] = new SymbolInfo (new int[]{ 6,6,6,6,6 }, new int[]{ 0,6,12,30 });
				map5[new Symbol ("TU", "s3")] = new SymbolInfo (new int[]{ 5,5,5,5,5 }, new int[]{ 0,12,18,60 });
				map5[new Symbol ("LH", "s4")] = new SymbolInfo (new int[]{ 4,4,4,4,4 }, new int[]{ 0,18,60,120 });
				map5[new Symbol ("BO", "s5")] = new SymbolInfo (new int[]{ 4,4,4,4,4 }, new int[]{ 0,40,80,200 });
				map5[new Symbol ("SF", "s6")] = new SymbolInfo (new int[]{ 4,4,4,4,4 }, new int[]{ 0,50,100,250 });
				map5[new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 4,4,4,4,4 }, new int[]{ 0,75,150,300 });
				map5[new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 9,9,3,9,9 }, new int[]{ 0,150,250,500 });
				map5[new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 8,8,4,2,8 }, new int[]{ 0,250,400,1000 });
				map5[new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 6,6,2,6,1 }, new int[]{ 0,500,1000,4000 });
				// A zero weight leaves a reel without that symbol, so reels 1 to 3 built from this
				// table hold no BONUS entries. Draws from the strips can show BONUS only on reels
				// 0 and 4.
				map5[new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 4,0,0,0,1 }, new int[]{ 0,0,0,0 });
				map5[new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 2,2,1,5,1 }, new int[]{ 0,0,0,0 });

				map[4] = map5;
				symbols.Add(new Symbol[map5.Count]);
				map5.Keys.CopyTo (symbols [4], 0);

				Dictionary<Symbol, SymbolInfo> map6 = new Dictionary<Symbol, SymbolInfo> ();
				map6[new Symbol ("SG", "s1")] = new SymbolInfo (new int[]{ 8,8,5,8,8 }, new int[]{ 0,2,10,50 });
				map6[new Symbol ("CL", "s2")] = new SymbolInfo (new int[]{ 7,7,4,7,7 }, new int[]{ 0,5,25,75 });
				map6[new Symbol ("TU", "s3")] = new SymbolInfo (new int[]{ 6,6,3,6,6 }, new int[]{ 0,10,50,100 });
				map6[new Symbol ("LH", "s4")] = new SymbolInfo (new int[]{ 5,5,2,5,5 }, new int[]{ 2,25,75,100 });
				map6[new Symbol ("BO", "s5")] = new SymbolInfo (new int[]{ 4,4,2,4,4 }, new int[]{ 2,10,50,125 });
				map6[new Symbol ("SF", "s6")] = new SymbolInfo (new int[]{ 4,4,4,3,4 }, new int[]{ 2,10,50,250 });
				map6[new Symbol ("BU", "s7")] = new SymbolInfo (new int[]{ 5,4,3,4,5 }, new int[]{ 4,10,75,300 });
				map6[new Symbol ("LM", "s8")] = new SymbolInfo (new int[]{ 4,3,3,3,4 }, new int[]{ 6,100,250,500 });
				map6[new Symbol ("WS", "s9")] = new SymbolInfo (new int[]{ 6,3,4,2,8 }, new int[]{ 8,250,500,1000 });
				map6[new Symbol (WILD, "s10")] = new SymbolInfo (new int[]{ 5,3,5,1,1 }, new int[]{ 10,125,4000,10000 });
				// Here BONUS has zero weight on reels 0 to 2, so draws from the strips can place
				// it only on reels 3 and 4.
				map6[new Symbol (BONUS, "s11")] = new SymbolInfo (new int[]{ 0,0,0,1,1 }, new int[]{ 0,0,0,0 });
				map6[new Symbol (SCATTER, "s12")] = new SymbolInfo (new int[]{ 2,2,1,5,1 }, new int[]{ 0,0,0,0 });

				map[5] = map6;
				symbols.Add(new Symbol[map6.Count]);
				map6.Keys.CopyTo (symbols [5], 0);
		}

		// ===============================================
		// Returns the Dictionary with the slot map
		// ===============================================
		public static Dictionary<Symbol, SymbolInfo>  GetMap(int index)
		{
				// Returns the stored dictionary itself, so changes made through it reach every
				// later reader; an index outside 0 to 5 throws.
				return map [index];
		}

		// ===============================================
		// Returns a List with the possible revenue a symbol can obtain
		// ===============================================
		public static int[] GetRevenue(int index, Symbol symbol)
		{
				// Throws KeyNotFoundException when symbol is not a key of that table; the array
				// returned is the stored one.
				return map [index] [symbol].Revenue;
		}

		// ===============================================
		// Returns a random symbol from the list
		// ===============================================
		public static Symbol GetRandomSymbol(int index)
		{
				// Ignores the Probability weights: the position comes from GetInt with the bounds
				// 0 and Length-1, which is 11 for these tables, and indexes the key array.
				int r = gen.GetInt (0, (symbols [index].Length-1));
				return symbols[index] [r];
		}
}

/**
 * Holds the probability of appear each symbol, and the revenue that symbol can earn
 */
public class SymbolInfo
{
		/// <summary>
		/// Five entries, one per reel. VirtualReel creates one reel per entry and adds the symbol
		/// that many times, so a zero leaves the symbol off that reel.
		/// </summary>
		public int[] Probability { get; set; }

		public int[] Revenue { get; set; }

		/// <summary>
		/// Keeps the given arrays by reference, so the literal arrays written in SymbolMap become
		/// the stored data.
		/// </summary>
		public SymbolInfo (int[] pro, int[] rev)
		{
			Probability = pro;
			Revenue = rev;
		}
}
