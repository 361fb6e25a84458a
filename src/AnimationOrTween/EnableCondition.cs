using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Used to tell the script what to do when the animation finishes.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values are serialized, so renumbering changes saved settings.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
