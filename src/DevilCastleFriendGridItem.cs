/*
 * One row of the Devil Castle friend list. Awake creates a hidden character icon under the leader
 * transform. SetData stores the player info and fills the leader icon and user name.
 * SetEventTrigger stores the object that receives ShowUserInfo when the row is clicked.
 */
using UnityEngine;

public class DevilCastleFriendGridItem : MonoBehaviour {
	public Transform _transformLeaderChar;
	public GameObject _objectUserName;
	private GameObject _objectCharIcon;
	private GameObject _objectEventTrigger;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void Awake() {
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform tmpTrn = _objectCharIcon.transform;
		tmpTrn.parent = _transformLeaderChar;
		tmpTrn.localPosition = Vector3.zero;
		tmpTrn.localScale = Vector3.one;
		tmpTrn.localRotation = Quaternion.identity;
		_objectCharIcon.SetActive(false);
	}
	public void OnClickInfo() {
		if(_gamePlayerInfoBasic == null) return;
		// Sends only when a trigger was assigned and is active in the hierarchy, so clicks before
		// SetEventTrigger do nothing.
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true) {
			_objectEventTrigger.SendMessage("ShowUserInfo", _gamePlayerInfoBasic.GetUserIndex());
		}
	}
	private void SetEventTrigger(GameObject _objectTrigger) {
		_objectEventTrigger = _objectTrigger;
	}
	private void SetData(GamePlayerInfoCardBasic _playerInfoBasic) {
		_gamePlayerInfoBasic = _playerInfoBasic;
		SetLeaderCharIcon();	
	}
	private void SetLeaderCharIcon() {
		// Sends the costume icon path, type, stars, a frame from _magicValue1, and the level
		// against the max growth level. With no CharBasic the icon is hidden and the code is
		// logged, but the name is still set.
		SimpleBattleData _leaderChar = _gamePlayerInfoBasic.GetLeaderCharData();
		CharBasic _charBasic = _leaderChar.GetCharBasic();
		if(_charBasic != null) {
			_objectCharIcon.SetActive(true);			
			_objectCharIcon.SendMessage("OnColliderEnabled", false);
			_objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_leaderChar._costumeCode)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", _charBasic._type);			
			_objectCharIcon.SendMessage("SetStar", _charBasic);	
			_objectCharIcon.SendMessage("SetFrame", _leaderChar._magicValue1);				
			_objectCharIcon.SendMessage("SetLevelByData",new IconLevelData(_leaderChar._level,_charBasic._growthInfo._maxLevel));
		}else{
			_objectCharIcon.SetActive(false);
			GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
		}
		SetUserName();
	}	
	private void SetUserName() {
		if(_gamePlayerInfoBasic == null) {
			return;
		}
		_objectUserName.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerName());
	}
}
