using UnityEngine;

/// <summary>
/// Holds no state and no behaviour; both Unity callbacks are empty.
/// </summary>
public class GuildWarsCastleItemList : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
