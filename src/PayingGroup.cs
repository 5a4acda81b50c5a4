/*
 * Tracks a run of matching symbols on one pay line. The constructor records the first position,
 * and each added position raises Count and looks up a new Payback from the symbol's revenue table.
 * Wild positions are also listed separately.
 */
using System.Collections.Generic;

public class PayingGroup
{
  public PayingGroup(Symbol symbol, ReelPosition firstPosition, int lineNumber)
  {
    Symbol = symbol;
    ReelPositions = new List<ReelPosition>() { firstPosition };
    WildPositions = new List<ReelPosition>();
    if (Symbol.Name == SymbolMap.WILD)
      WildPositions.Add(firstPosition);

    // Payback stays 1 until a second position arrives.
    Payback = 1;
    Count = 1;
    LineNumber = lineNumber;
  }

  public Symbol Symbol { get; private set; }
  public int LineNumber { get; private set; }
  public int Count { get; private set; }
  public int Payback { get; private set; }
  public List<ReelPosition> ReelPositions { get; private set; }
  public List<ReelPosition> WildPositions { get; private set; }

  public void AddPosition(ReelPosition newPosition)
  {
    ReelPositions.Add(newPosition);
    if(Symbol.Name == SymbolMap.WILD)
      WildPositions.Add(newPosition);

    Count++;
    if(Count > 1)
    {
      // Count is at least 2 here, so index Count minus 2 is read: a second position reads
      // revenue[0] and a fifth reads revenue[3]. The array therefore needs at least Count minus 1
      // entries.
      int [] revenue = SymbolMap.GetRevenue(Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad), Symbol);
      Payback = revenue[Count - 2];
    }
  }

  public void AddWildPosition(ReelPosition newPosition)
  {
    WildPositions.Add(newPosition);
    AddPosition(newPosition);
  }

  public override string ToString ()
  {
    return string.Format ("[PayingGroup: Symbol: {0}, Count: {1}, Payback x{2}, Line: {3}, Wild: {4}]", Symbol.Name, Count, Payback, LineNumber + 1, WildPositions.Count);
  }
}
