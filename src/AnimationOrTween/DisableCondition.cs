using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Condition that must be satisfied in order for the tween component to be disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 reverse, 1 forward, 0 never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
