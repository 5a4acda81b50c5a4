/// <summary>
/// Indexes into SoundManager.WinSfx, from the plain win up to the wall. Poker passes the same
/// indexes by number for its payout tiers.
/// </summary>
public static class WinSoundsClips {

	public const int WIN = 0;
	public const int BIG_WIN = 1;
	public const int MEGA_WIN = 2;
	public const int FIVE_KIND = 3;
	public const int WALL = 4;
}
