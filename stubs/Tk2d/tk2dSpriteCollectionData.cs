// Stands in for 2D Toolkit's tk2dSpriteCollectionData (plain: names a sprite collection; holds no
// texture or sprite data).
using UnityEngine;

/// <summary>
/// The component of a sprite collection prefab that sprites draw from.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
}
