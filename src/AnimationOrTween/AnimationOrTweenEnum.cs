namespace AnimationOrTween
{
	/// <summary>
	/// When to trigger the event callback -- when pressed, when released, or while doing either?
	/// </summary>

	public enum Trigger
	{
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
	/// Direction animation should play -- forward, reverse, or based on where it currently is.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values carry the sign of the play direction, so they can be used as a multiplier.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do after the animation has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Nothing happens after the animation plays.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// When the animation plays forward, the attached game object is disabled.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// When the animation plays in reverse (Direction.Reverse), the attached game object is disabled.
		/// </summary>

		DisableAfterReverse = -1,
	}

	/// <summary>
	/// What to do with the animation if its game object is disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Nothing happens. If the game object is initially disabled, the animation will do nothing.
		/// </summary>

		DoNothing,

		/// <summary>
		/// The game object will be enabled before the animation begins playing.
		/// </summary>

		EnableThenPlay,
	}
}
