using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Available options for the "What to do if the target object is disabled" functionality.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Action when the tween's target object is disabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay,
		IgnoreDisabledState,
	}
} // namespace AnimationOrTween
