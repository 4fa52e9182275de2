/*
 * Enumerations for animation and tween playback: the play direction, when to disable or enable the
 * target, and which input events start playback.
 */
using UnityEngine;

namespace AnimationOrTween
{
	[DoNotObfuscateNGUI]
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	[DoNotObfuscateNGUI]
	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction: -1 for reverse, 1 for forward, and 0 for neither.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}

	[DoNotObfuscateNGUI]
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2
	}

	[DoNotObfuscateNGUI]
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13
	}
}
