namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Specifies the animation speed for the UltraDockManager.
	/// </summary>
	public enum AnimationSpeed : int
	{
		/// <summary>
		/// Represents the lowest animation speed.
		/// </summary>
        StandardSpeedMinus5 = 0,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedMinus5.
		/// </summary>
        StandardSpeedMinus4 = 1,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedMinus4.
		/// </summary>
        StandardSpeedMinus3 = 2,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedMinus3.
		/// </summary>
        StandardSpeedMinus2 = 3,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedMinus2.
		/// </summary>
        StandardSpeedMinus1 = 4,
		/// <summary>
		/// Represents standard animation speed which is default.
		/// </summary>
        StandardSpeed = 5,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeed.
		/// </summary>
        StandardSpeedPlus1 = 6,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedPlus1.
		/// </summary>
        StandardSpeedPlus2 = 7,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedPlus2.
		/// </summary>
        StandardSpeedPlus3 = 8,
		/// <summary>
		/// Represents an animation speed that is one step higher than StandardSpeedPlus3.
		/// </summary>
        StandardSpeedPlus4 = 9,
		/// <summary>
		/// Represents the highest animation speed.
		/// </summary>
        StandardSpeedPlus5 = 10,

        /// <summary>
        /// The flyout is shown and hidden at once, without animation.
        /// </summary>
        NoAnimation = 11,
	}

}
