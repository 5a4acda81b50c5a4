namespace AnimationOrTween
{
	/// <summary>
	/// Possible actions to take on the tweener component.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Unity stores enum fields by integer value, so add new triggers at the end; reordering
		/// changes saved selections.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// What to do with the tweener when the notification goes out.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The signs carry meaning: -1 is reverse, 1 is forward, and 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the object is disabled when calling Play().
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do with the object once the animation finishes playing in the opposite direction.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 after reverse, 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
