/*
 * Builds five weighted reel strips from the SymbolMap table chosen by the current settings and
 * draws 5 by 3 results from them, as one list of three rows per reel. The constructor fixes the
 * table index and the strips, and each draw method then picks entries by position. The GetReel
 * variants cap scatters, the test and bonus methods force SCATTER or BONUS into set rows, and
 * GetWall fills every cell with one symbol. The private methods log draws and symbol frequencies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Linq;

public class VirtualReel
{
		// ===============================================
		// Probability of each symbol to appear
		// ===============================================
		// Greater the number greater the probability to appear on the reel
		// ===============================================
		private List<List<Symbol>> vReel;
        /// <summary>
        /// Index into SymbolMap, fixed at construction; every later table lookup uses it, so it
        /// must be 0 to 5.
        /// </summary>
        private int _MapIndex;

		public VirtualReel ()
		{
            // ===============================================
            // Instance the vReel based on slot map
            // See - SymbolMap.cs
            // ===============================================
            vReel = new List<List<Symbol>> ();

            _MapIndex = Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad);
            foreach (var keyValuePair in SymbolMap.GetMap(_MapIndex))
            {
				for (int i = 0; i < keyValuePair.Value.Probability.Length; i++)
                {
					// Reels are created on first need, so the reel count equals the length of the
					// Probability arrays, which is five for every table.
					if (vReel.Count == i)
                        vReel.Add(new List<Symbol>());

					// Adds the symbol once per weight unit, so a weight of 10 gives ten copies and
					// raises its share of draws from that reel.
					for (int j = 0; j < keyValuePair.Value.Probability[i]; j++)
                        vReel[i].Add(keyValuePair.Key);
				}
			}
		}

		public List<List<Symbol>> GetTestReel()
		{
			RandomGenerator gen = new RandomGenerator ();

			List<List<Symbol>> stops = new List<List<Symbol>> ();
			Symbol[] symbolArray = SymbolMap.GetMap (_MapIndex).Keys.ToList().ToArray();
			// Position 11 is SCATTER in every table, as inserted into SymbolMap.
			Symbol scatter = symbolArray [11];

			for (int i = 0; i < vReel.Count; i++) 
			{
				
				List<Symbol> stop = new List<Symbol> ();

				for (int j = 0; j < 3; j++) 
				{
					if (j == 1) 
					{
						stop.Add (scatter);
					} 
					else 
					{
						Symbol s = vReel [i] [gen.GetInt () % vReel [i].Count];

						// Redraws until the cell is not SCATTER, so each reel shows exactly one
						// scatter, in the middle row, five in all.
						while (scatter.Name.Equals (s.Name))
							s = vReel [i] [gen.GetInt () % vReel [i].Count];

						stop.Add (s);
					}
				}

				stops.Add (stop);
			}
			return stops;
		}

		public List<List<Symbol>> GetBonusReel()
		{

			RandomGenerator gen = new RandomGenerator ();

			List<List<Symbol>> stops = new List<List<Symbol>> ();
			Symbol[] symbolArray = SymbolMap.GetMap (_MapIndex).Keys.ToList().ToArray ();
			// Position 10 is BONUS in every table.
			Symbol bonus = symbolArray[10];

			for (int i = 0; i < vReel.Count; i++) 
			{

				List<Symbol> stop = new List<Symbol> ();

				for (int j = 0; j < 3; j++) 
				{
					// Reel 4 gets no forced BONUS, so reels 0 to 3 carry one each in the middle
					// row and the grid holds exactly four.
					if (i == 4) 
					{
						Symbol s = vReel [i] [gen.GetInt () % vReel [i].Count];
						while (bonus.Name.Equals (s.Name))
							s = vReel [i] [gen.GetInt () % vReel [i].Count];
						stop.Add (s);
					} 
					else if (j == 1) 
					{
						stop.Add (bonus);
					}
					else 
					{
						Symbol s = vReel [i] [gen.GetInt () % vReel [i].Count];

						while (bonus.Name.Equals (s.Name))
							s = vReel [i] [gen.GetInt () % vReel [i].Count];

						stop.Add (s);
					}
				}

				stops.Add (stop);
			}

			return stops;
		}

		public List<List<Symbol>> GetReel(int freeSpins)
		{

			RandomGenerator gen = new RandomGenerator ();

			int scatterCounter = 0;
			List<List<Symbol>> stops = new List<List<Symbol>> ();

			for (int i = 0; i < vReel.Count; i++) 
			{

				List<Symbol> stop = new List<Symbol> ();

				for (int j = 0; j < 3; j++) 
				{
					Symbol s = vReel [i] [gen.GetInt () % vReel [i].Count];

					if (freeSpins > 0) 
					{
						// During free spins any SCATTER drawn after the first two is redrawn, so a
						// result holds at most two, below the smallest scatterMap key of 3. Each
						// redraw ends only if the reel holds a non-scatter entry.
						if (scatterCounter == 2) 
						{
							while (s.Name == SymbolMap.SCATTER)
								s = vReel [i] [gen.GetInt () % vReel [i].Count];
						}
					} 
					else 
					{
						// Outside free spins the cap is five scatters per result.
						if (scatterCounter == 5) 
						{
							while (s.Name == SymbolMap.SCATTER)
								s = vReel [i] [gen.GetInt () % vReel [i].Count];
						}
					}
						
					if (s.Name == SymbolMap.SCATTER)
						scatterCounter++;

					stop.Add (s);
				}

				stops.Add (stop);
			}
			scatterCounter = 0;

			return stops;
		}

		/// <summary>
		/// Draws the same way as GetReel(int) outside free spins, with up to five scatters.
		/// </summary>
		public List<List<Symbol>> GetReel()
		{

			RandomGenerator gen = new RandomGenerator ();

			int scatterCounter = 0;
			List<List<Symbol>> stops = new List<List<Symbol>> ();


			for (int i = 0; i < vReel.Count; i++) 
			{

				List<Symbol> stop = new List<Symbol> ();

				for (int j = 0; j < 3; j++) 
				{
					Symbol s = vReel [i] [gen.GetInt () % vReel [i].Count];

					if (scatterCounter == 5) 
					{
						while (s.Name == SymbolMap.SCATTER)
							s = vReel [i] [gen.GetInt () % vReel [i].Count];
					}

					if (s.Name == SymbolMap.SCATTER)
						scatterCounter++;

					stop.Add (s);
				}

				stops.Add (stop);
			}
			scatterCounter = 0;

			return stops;
		}

		public List<List<Symbol>> GetTotalRandomReel()
		{
			RandomGenerator gen = new RandomGenerator ();
			int scatterCounter = 0;
			List<List<Symbol>> stops = new List<List<Symbol>> ();

			for (int i = 0; i < vReel.Count; i++) {

				List<Symbol> stop = new List<Symbol> ();

				for (int j = 0; j < 3; j++) {

					int c = SymbolMap.GetMap (_MapIndex).Keys.ToList ().Count;

					// Ignores the weights; Random.Range with an int upper bound excludes c, so any
					// of the twelve keys can come up.
					Symbol s = SymbolMap.GetMap (_MapIndex).Keys.ToList ().ToArray()[UnityEngine.Random.Range(0,c)];

					if (s.Name == SymbolMap.SCATTER)
						scatterCounter++;

					stop.Add (s);
				}

				stops.Add (stop);
			}
			scatterCounter = 0;

			return stops;
		}

        public List<List<Symbol>> GetWall()
        {
            RandomGenerator gen = new RandomGenerator();
            List<List<Symbol>> stops = new List<List<Symbol>>();

            int c = SymbolMap.GetMap(_MapIndex).Keys.ToList().Count;
            // Leaves out the last five keys, LM, WS, WILD, BONUS and SCATTER, so the wall symbol
            // comes from the first seven.
            c = c - 5;
            Symbol s = SymbolMap.GetMap(_MapIndex).Keys.ToList().ToArray()[gen.GetInt() % c];

            for (int i = 0; i < vReel.Count; i++)
            {

                List<Symbol> stop = new List<Symbol>();

                for (int j = 0; j < 3; j++)
                {
                    stop.Add(s);
                }

                stops.Add(stop);
            }

            return stops;
        }

		// ===============================================
		// Test
		// ===============================================
		private void printRealReel(int times)
		{
			// Logs each result row by row: one line per row, holding that row's symbol from each
			// reel, then a separator.
			for (int t = 0; t < times; t++) {

				List<List<Symbol>> reel = GetReel ();

				for (int index = 0; index < 3; index++) {

					StringBuilder sb = new StringBuilder ("| ");

					foreach (List<Symbol> v in reel) {

						sb.Append (v [index].Name + " | ");
					}

					Debug.Log (sb.ToString ());
				}

				Debug.Log ("==========================");
			}
		}

		private void testRealReel()
		{
			List<List<Symbol>> reel = GetReel ();
			Dictionary<Symbol,int> map =  new Dictionary<Symbol, int> ();

			foreach (var rev in SymbolMap.GetMap(_MapIndex))
				map.Add (rev.Key, 0);
			
			// Counts symbols over a million draws of fifteen cells each, 15,000,000 cells in
			// total.
			for (int t = 0; t < 1000000; t++) {

				reel = GetReel ();

				foreach (List<Symbol> lv in reel) {

					foreach (Symbol v in lv) {

						map [v]++;
					}
				}

			}

			int sum = map.Sum (x => x.Value);
			foreach (var v in map) {
				// Gives each symbol's share of all counted cells, so a count of 1,500,000 out of
				// 15,000,000 logs 10%.
				float percen = (v.Value * 1.0f / sum * 100.0f);
				Debug.Log (v.Key.Name + " " + v.Value + " " + percen + "%");
			}

		}

		/// <summary>
		/// Logs each strip entry with its position, restarting at 0 for each reel.
		/// </summary>
		private void testVReal()
		{
			foreach (List<Symbol> lv in vReel) {

				int i = 0;
				foreach (Symbol v in lv) {
					Debug.Log (i++ + " " + v.Name);
				}

			}
		}
}
