using UnityEngine;

/// <summary>
/// Base of the table and machine controllers (slots, blackjack, poker, bingo). Each controller
/// calls base.OnEnable() and base.OnDisable() from its own handlers.
/// </summary>
public abstract class GameBase : MonoBehaviour
{
	/// <summary>
	/// Prepares the game for the given variant or index.
	/// </summary>
	public abstract void Setup(int i);

	/// <summary>
	/// Shared start of a game screen; nothing is common to all games yet.
	/// </summary>
	protected void OnEnable()
	{
	}

	/// <summary>
	/// Shared end of a game screen; nothing is common to all games yet.
	/// </summary>
	protected void OnDisable()
	{
	}
}
