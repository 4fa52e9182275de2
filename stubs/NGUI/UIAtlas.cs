// Stands in for NGUI's UIAtlas (plain: the component that names an atlas; no sprite data).
using UnityEngine;

/// <summary>
/// The atlas that UISprite.atlas points at; callers read only its name.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}
