/// <summary>
/// Fixed reel symbol: a Name compared against SymbolMap.SCATTER and BONUS, and an image sprite
/// name.
/// </summary>
public class Symbol
{
	public Symbol (string name, string imageFile)
	{
		Name = name;
		ImageFile = imageFile;
    }

	public string Name
	{
		get; 
		private set;
	}

	public string ImageFile
	{
		get;
		private set;
	}
	
	public override string ToString()
	{
		return string.Format("[Symbol: Name: {0}]", Name);
	}
}
