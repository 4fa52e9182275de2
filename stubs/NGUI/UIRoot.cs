// Stands in for NGUI's UIRoot (plain: the top of a UI tree; it scales nothing).
using UnityEngine;

/// <summary>
/// Marks the root object of an NGUI hierarchy.
/// </summary>
public class UIRoot : MonoBehaviour
{
}
