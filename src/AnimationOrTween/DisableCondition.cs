using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether the object(s) involved in the animation should be disabled (and re-enabled) when the animation is done.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the Direction that triggers the disable.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
} // namespace AnimationOrTween
