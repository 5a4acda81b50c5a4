/*
 * Evaluates a spin result, given as symbols indexed [column][row], against the line paths from
 * LinePaths, using only lines flagged in activeLines. FindPayingLines follows each active line
 * from its first position and reports groups longer than one with positive payback. FindScatter
 * returns every scatter position once three or more are showing, and null otherwise. FindBonus
 * gathers runs of three or more adjacent bonus symbols along active lines and returns the longest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineChecker
{
    const int 
        LINES_COUNT = 50;

    bool[] activeLines = new bool[LINES_COUNT];

    public bool[] ActiveLines
    {
        get { return activeLines; }
        // The incoming flags are copied into the fixed array. A longer array throws, and a shorter
        // one leaves the remaining flags as they were.
        set { Array.Copy(value, activeLines, value.Length); }
    }


    public List<PayingGroup> FindPayingLines(List<List<Symbol>> reel)
    {
        // 50 - liczba linii
        List<PayingGroup> returns = new List<PayingGroup>();
        for (int i = 0; i < activeLines.Length; i++)
        {
            if (!activeLines[i])
                continue;

            List<ReelPosition> curLine = LinePaths.GetLine(i);
            Symbol lastSym = reel[curLine[0].Column][curLine[0].Row];

            PayingGroup curGroup = new PayingGroup(lastSym, curLine[0], i)
                ;
            for (int col = 1; col < curLine.Count; col++)
            {
                Symbol sym = reel[curLine[col].Column][curLine[col].Row];
                // The run goes on while the symbol equals the last one, or is a wild, which is
                // added without changing lastSym. Anything else ends the line, so A, W, A, B keeps
                // A, the wild and the second A.
                if (sym != lastSym) 
                {
                    if (sym.Name == SymbolMap.WILD)
                    {
                        curGroup.AddWildPosition(curLine[col]);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    curGroup.AddPosition(curLine[col]);
                    lastSym = sym;
                }

            }

            // A lone first symbol never pays, and neither does a group whose payback is zero.
            if (curGroup.Count > 1 && curGroup.Payback>0)
                returns.Add(curGroup);

        }

        return returns;
    }

    public List<ReelPosition> FindScatter(List<List<Symbol>> reel)
    {
        List<ReelPosition> returns = new List<ReelPosition>();
        for (int col = 0; col < reel.Count; col++)
            for (int row = 0; row < reel[col].Count; row++)
            {
                if (reel[col][row].Name == SymbolMap.SCATTER)
                {
                    returns.Add(new ReelPosition(col, row));
                }
            }

        // Fewer than three scatters count as none, and the caller gets null rather than an empty
        // list.
        return returns.Count < 3 ? null : returns;

    }
    public PayingGroup FindBonus(List<List<Symbol>> reel)
    {
        // 50 - liczba linii
        List<PayingGroup> bonusGroups = new List<PayingGroup>();
        List<PayingGroup> lineGroups = new List<PayingGroup>();

        for (int i = 0; i < activeLines.Length; i++)
        {
            if (!activeLines[i])
                continue;

            List<ReelPosition> curLine = LinePaths.GetLine(i);
            int lastGroupIndex = -1;

            lineGroups.Clear();

            Symbol lastSym = null;
            foreach (var pos in curLine)
            {
                Symbol sym = reel[pos.Column][pos.Row];
                if (sym.Name == SymbolMap.BONUS)
                {
                    // lastSym is updated on every position, so a non-bonus symbol between bonuses
                    // starts a new group: B, B, x, B, B, B yields groups of 2 and 3, and only the
                    // 3 is kept.
                    if (sym != lastSym)
                    {
                        lineGroups.Add(new PayingGroup(sym, pos, i));
                        lastGroupIndex++;
                    }
                    else
                    {
                        lineGroups[lastGroupIndex].AddPosition(pos);
                    }
                }
                lastSym = sym;

            }


            bonusGroups.AddRange(lineGroups.Where(x => x.Count >= 3));
        }

        // The sort is stable, so among equal lengths the group from the lowest line index wins.
        // With no group at all, Current is read after a failed MoveNext and gives the default
        // value.
        var best = bonusGroups.OrderByDescending(x => x.Count).GetEnumerator();
        best.MoveNext();
        return best.Current;

    }
}
