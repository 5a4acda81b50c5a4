/*
 * Produces one spin's outcome without any display. A grid is taken from VirtualReel: the wall grid
 * when a random roll's remainder modulo Settings.SLOTS_WALL_PROB is zero, otherwise a normal grid
 * depending on the free-spin count. LineChecker then supplies scatter positions, the bonus group
 * and the paying lines. The paybacks of the paying groups are summed and everything is packed into
 * a SpinResult.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SlotsGame {

    private VirtualReel virtualReel;
    private LineChecker lineChecker;


    /// <summary>
    /// Creates the reel source and line checker once per game, with every ActiveLines entry set to
    /// true so that all pay lines are enabled.
    /// </summary>
    public SlotsGame() {
        this.virtualReel = new VirtualReel();
        this.lineChecker = new LineChecker();
        lineChecker.ActiveLines = new bool[] {true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true,
                                              true
                                             };
    }

    public SpinResult Spin(int freeSpins) {

        // Only a remainder of 0 selects the wall grid; with a value of N and GetInt spread evenly
        // over non-negative numbers, that is roughly one spin in N.
        int wallRoll = new RandomGenerator().GetInt() % Settings.SLOTS_WALL_PROB;
        List<List<Symbol>> reel = new List<List<Symbol>>();
        if (wallRoll == 0) {
            reel = this.virtualReel.GetWall();
        } else {
            reel = this.virtualReel.GetReel(freeSpins);
        }

        List<ReelPosition> scatterGroup = this.lineChecker.FindScatter(reel);

        PayingGroup bonusGroup = this.lineChecker.FindBonus(reel);

        List<PayingGroup> payingGroups = lineChecker.FindPayingLines(reel);
        // Only paying lines count toward the total; scatter and bonus results are passed into
        // SpinResult unscored.
        int totalPayback = getTotalPayback(payingGroups);

        return new SpinResult(reel, totalPayback, payingGroups, scatterGroup, bonusGroup);
    }

    /// <summary>
    /// Sums Payback over the groups; an empty list gives 0.
    /// </summary>
    private int getTotalPayback(List<PayingGroup> groups) {
        int totalPayback = 0;
        foreach (PayingGroup group in groups) {
            totalPayback += group.Payback;
        }
        return totalPayback;
    }

    /// <summary>
    /// Logs the grid as three rows between rule lines, row i built from entry i of each column, so
    /// row 0 prints first.
    /// </summary>
    private void printRealReel(List<List<Symbol>> realReel) {
        Debug.Log("==========================");
        for (int i = 0; i < 3; i++) {
            StringBuilder sb = new StringBuilder("| ");
            foreach (List<Symbol> reels in realReel) {
                sb.Append(reels[i].Name + " | ");
            }
            Debug.Log(sb.ToString());
        }
        Debug.Log("==========================");
    }
}
