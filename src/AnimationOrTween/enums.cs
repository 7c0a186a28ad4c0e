namespace AnimationOrTween
{
	/// <summary>
	/// Direction that animation should be played.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, the same numbers as DisableAfterReverse and
		/// DisableAfterForward, so keep both enums in step.
		/// </summary>
		Reverse = -1,
		Toggle = 0,		// Current == forward
		Forward = 1,
	}

	/// <summary>
	/// What to do if the object is disabled when we want to play its animation.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the object is disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the object if it's disabled first.
		/// </summary>
		
		EnableThenPlay = 1,

		/// <summary>
		/// Ignore its disabled state and play regardless.
		/// </summary>
		
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do with the object when the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do not disable the object -- leave it enabled always.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// If animation was played in reverse (animation.direction = Direction.Reverse) disable the object.
		/// </summary>
		
		DisableAfterReverse = -1,

		/// <summary>
		/// If animation was played forward (animation.direction = Direction.Forward) disable the object.
		/// </summary>

		DisableAfterForward = 1,
	}
}
