using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Every tween has the ability to disable the game object upon completion.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction, so a tween ending in that direction disables the object.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
