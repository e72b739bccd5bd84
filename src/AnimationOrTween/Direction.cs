using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction in relation to the current state.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the direction; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
} // namespace AnimationOrTween
