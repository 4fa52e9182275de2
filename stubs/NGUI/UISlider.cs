// Stands in for NGUI's UISlider (plain: a progress bar that a drag would set; no input).
using UnityEngine;

/// <summary>
/// A progress bar the player can drag.
/// </summary>
public class UISlider : UIProgressBar
{
}
