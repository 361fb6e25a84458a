using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play.
	/// Has to be a separate enum because it gets serialized.
	///	The same is true for the EnableCondition and DisableCondition enums.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Explicit values are serialized; the sign matches the play direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
