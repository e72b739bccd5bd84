using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Event actions that UITweener can detect and take care of.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Order is unchanged, since the numeric values follow position.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
} // namespace AnimationOrTween
