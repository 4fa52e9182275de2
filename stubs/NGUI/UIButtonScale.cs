// Stands in for NGUI's UIButtonScale (plain: scales nothing).
using UnityEngine;

/// <summary>
/// Scales a button on hover and press in NGUI; callers only turn it on and off.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
}
