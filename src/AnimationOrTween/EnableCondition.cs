using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// In case the tweens are disabled, you can set specific parameters on how you want it to be enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Members after DoNothing take the implicit values 1 and 2, so reordering them changes
		/// serialized settings.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay,	// Enables the object then plays the animation.
		IgnoreDisabledState,	// Ignores the disabled parameter altogether. Use with caution.
	}
}
