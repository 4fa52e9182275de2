/*
 * On each enable, shows the user ID and re-sorts its layout, and sends the current deck value to
 * the deck-rank object when that object exists and is active.
 */
using UnityEngine;

public class LobbyBattleInfo : MonoBehaviour {
	public UILabel _labelID;
	public GameObject _objectID;
	public GameObject _objectDeckRank;
	private void OnEnable()
	{
		_labelID.text = UserDataManager.UserData.GetID();
		_objectID.SendMessage("Sort");
		if ((bool)_objectDeckRank && _objectDeckRank.activeSelf)
			_objectDeckRank.SendMessage("SetDeckRankValue", CharDeckManager.GetCurrentDeckValue());
	}
}
