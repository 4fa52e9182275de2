using UnityEngine;

/// <summary>
/// Sits on the Prefabs/System/MarketInfo prefab and names the store of the build as a
/// MarketInfoType number.
/// </summary>
public class MarketInfo : MonoBehaviour
{
	public int _marketInfo = (int)MarketInfoType.MIT_PLAYSTORE;
}
