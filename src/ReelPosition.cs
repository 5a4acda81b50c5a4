/// <summary>
/// A grid cell given by column (the reel) and row, both fixed after construction.
/// </summary>
public class ReelPosition
{
  public ReelPosition(int col, int row)
  {
    Column = col;
    Row = row;
  }

  public int Column { get; private set; }
  public int Row { get; private set; }

  public override string ToString ()
  {
    return string.Format ("[ReelPosition: Column: {0}, Row: {1}]", Column, Row);
  }
}
