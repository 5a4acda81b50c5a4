/// <summary>
/// Texts shown to the player.
/// </summary>
public static class Strings {

	public static readonly string AVAIBLE_ONLY_IN_3D = "Available only in 3D mode";
	public static readonly string NOT_AVAIBLE_NOW = "Not available now";
}
