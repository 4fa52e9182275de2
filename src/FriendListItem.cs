/*
 * Drives one row of a friend list. Awake creates the character icon once. CreateTypeItem and the
 * button handlers read the type from SetItemType and the receiver from SetEventTrigger, so both
 * must be set first. CreateTypeItem shows only the buttons for the type and fills name, level,
 * leader icon, frame name, tier icons and last access time. Each button handler passes the friend
 * data to the receiver by SendMessage, with a method name chosen by the type.
 */
using UnityEngine;
using System;

//친구정보 아이템 관리
public class FriendListItem : MonoBehaviour {
	public GameObject _button1;
	public UILabel _buttonLabel1;
	public GameObject _button2;
	public UILabel _buttonLabel2;
	public GameObject _button3; //프로필봐
	public UILabel _buttonLabel3;

	public GameObject _objectSort;
	public GameObject _objectFriendID;
	public GameObject _objectFriendLevel;
	public GameObject _objectFriendRank;
	public GameObject _objectFriendRating;
	public GameObject _objectAccessTime;
	public UILabel _labelFrameName;
	public GameObject _objectTierIcon;
	public GameObject _objectNewStarTierIcon;
	public Color32 _colorAccessTimeNormal;
	public Color32 _colorAccessTimeGreen;

	public Color _frameNameColor;
	public Color _NotframeNameColor;

	/// <summary>
	/// Applied to the icon in Awake only; later edits do not move an existing icon.
	/// </summary>
	public Vector3 _iconPos = new Vector3 (-444f, 0f, 0f);
	public Vector3 _iconScale = new Vector3 (0.71f, 0.71f, 1f);

	/// <summary>
	/// Sort and access-time positions used while a new-star tier icon shows; the Change pair below
	/// is used when it is hidden and, with the defaults, sits 67 units further left.
	/// </summary>
	public Vector3 _objectSortPos = new Vector3(-280f, 23f, 0f );
	public Vector3 _objectTimePos = new Vector3(-280f, -26f, 0f );

	public Vector3 _objectSortChangePos = new Vector3(-347f, 23f, 0f );
	public Vector3 _objectTimeChangePos = new Vector3(-347f, -26f, 0f );

	GameObject _eventTriggerObject;
	FriendDataBasic _friendItem;

	FriendItemType _eType;

	GameObject _objectCharIcon;

	GamePlayerInfoCardBasic _playerInfoBasic;

	readonly int ONE_DAYS_SECONDS = 86400;
	readonly int ONE_HOUR_SECONDS = 3600;
	readonly int ONE_MIN_SECONDS = 60;

	void Awake()
	{
		_objectCharIcon = Instantiate (Resources.Load ("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform t = _objectCharIcon.transform;
		t.parent = transform;
		t.localPosition = _iconPos;
		t.localScale = _iconScale;
		t.localRotation = Quaternion.identity;


	}

	/// <summary>
	/// Hides every button and the rank and rating objects, so each type shows only what its case
	/// turns on and a reused row keeps no earlier buttons.
	/// </summary>
	void Initialize () {
		_playerInfoBasic = null;
		NGUITools.SetActive (_button1, false);
		NGUITools.SetActive (_button2, false);
		NGUITools.SetActive (_button3, false);
		NGUITools.SetActive (_objectFriendRank, false);
		NGUITools.SetActive (_objectFriendRating, false);
	}

	void SetItemType(FriendItemType _t)
	{
		_eType = _t;
	}

	void CreateTypeItem(FriendDataBasic _data){
		_friendItem = _data;

		Initialize ();

		switch (_eType) {
		case FriendItemType.My :

			NGUITools.SetActive (_button1, true);
			_buttonLabel1.text = LocalTextData.GetLocalText(1024);
			NGUITools.SetActive (_button2, true);

			// The gift is available once elapsed seconds exceed the configured interval; otherwise
			// the button shows the time left.
			if(_friendItem.GetGiftSeconds() > FriendInfoData.Data._friendGiftTime){
				_buttonLabel2.text = LocalTextData.GetLocalText(1025);
			}else{
				// One second is dropped before formatting: interval 86400 and elapsed 3600 leave
				// 82800, so 82799 s reads 22 hours 59 minutes. Under an hour only minutes show.
				int remainsec = FriendInfoData.Data._friendGiftTime - (int)_friendItem.GetGiftSeconds();

				TimeSpan t = new TimeSpan(0,0,remainsec-1);
				string _timestring = string.Empty;
				if(t.Hours > 0){
					_timestring = string.Format("{0}{1} {2}{3}", t.Hours, LocalTextData.GetLocalText(10), t.Minutes, LocalTextData.GetLocalText(9));
				}else{
					_timestring = string.Format("{0}{1}", t.Minutes, LocalTextData.GetLocalText(9));
				}

				_buttonLabel2.text = _timestring;

			}

			NGUITools.SetActive (_button3, true);
			_buttonLabel3.text = LocalTextData.GetLocalText(1017);
			break;
		case FriendItemType.Request :
			NGUITools.SetActive (_button1, true);
			_buttonLabel1.text = LocalTextData.GetLocalText(1027);
			NGUITools.SetActive (_button2, true);
			_buttonLabel2.text = LocalTextData.GetLocalText(1028);
			NGUITools.SetActive (_button3, true);
			_buttonLabel3.text = LocalTextData.GetLocalText(1017);
			break;
		case FriendItemType.Find :
			NGUITools.SetActive (_button2, true);
			_buttonLabel2.text = LocalTextData.GetLocalText(1016);
			NGUITools.SetActive (_button3, true);
			_buttonLabel3.text = LocalTextData.GetLocalText(1017);
			break;
		case FriendItemType.Accept :
			NGUITools.SetActive (_button2, true);
			_buttonLabel2.text = LocalTextData.GetLocalText(10034);
			NGUITools.SetActive (_button3, true);
			_buttonLabel3.text = LocalTextData.GetLocalText(1017);
			break;
		}

		_playerInfoBasic = _friendItem.GetPlayerInfoData();

		SetItemInfo ();

		_objectFriendID.SendMessage ("SetText", _playerInfoBasic.GetPlayerName());
		_objectFriendLevel.SendMessage ("SetText", string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _playerInfoBasic.GetPlayerLevel()));

		// A duel rating of 0 hides rank, rating and tier icon; otherwise the tier is looked up by
		// rank and rating, and the icon is hidden if none matches.
		if (_playerInfoBasic.GetPlayerDuelRating () != 0) {
			DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasic (_playerInfoBasic.GetPlayerDuelRank (), _playerInfoBasic.GetPlayerDuelRating ());
			if (_tierBasic != null) {
				SetTierIcon (_tierBasic);
			} else {
				_objectTierIcon.SetActive (false);
			}
		} else {
			NGUITools.SetActive (_objectFriendRank, false);
			NGUITools.SetActive (_objectFriendRating, false);
			_objectTierIcon.SetActive (false);
		}

		SetNewStarTierIcon ();

		_objectSort.SendMessage ("Sort");

		// Each threshold is strictly exceeded: 5400 s reads 1 hour 30 minutes, 90 s reads 1
		// minute, and 60 s or less uses its own text with no placeholder.
		string _accesstimeString = LocalTextData.GetLocalText(1029);
		int _seconds = _friendItem.GetConnectSeconds ();
		TimeSpan t2 = new TimeSpan(0,0,_seconds);
		string _timestring2 = string.Empty;
		Color _acceptColor = (Color)_colorAccessTimeNormal;

		if (_seconds > ONE_DAYS_SECONDS) {
			_timestring2 = string.Format("{0}{1}", t2.Days, LocalTextData.GetLocalText(2012));
			_accesstimeString = _accesstimeString.Replace("[1]", _timestring2);
		} else {
			if(_seconds > ONE_HOUR_SECONDS) {
				_timestring2 = string.Format("{0}{1} {2}{3}", t2.Hours, LocalTextData.GetLocalText(10), t2.Minutes, LocalTextData.GetLocalText(2010));
				_accesstimeString = _accesstimeString.Replace("[1]", _timestring2);
			} else if (_seconds > ONE_MIN_SECONDS) {
				_timestring2 = string.Format("{0}{1}", t2.Minutes, LocalTextData.GetLocalText(2010));
				_accesstimeString = _accesstimeString.Replace("[1]", _timestring2);
			} else {
				_accesstimeString = LocalTextData.GetLocalText(2485);
			}
			// Within a day, only rows of type My get the green color; every other case keeps the
			// normal color.
			if (_eType == FriendItemType.My) {
				_acceptColor = (Color)_colorAccessTimeGreen;
			}
		}
		_objectAccessTime.SendMessage ("SetText", _accesstimeString );
		_objectAccessTime.SendMessage("SetTextColor",_acceptColor);	

	}

	void SetItemInfo(){
		// A missing character basic or growth info hides the icon and returns before SetFrameName,
		// so the frame label keeps whatever it last showed.
		SimpleBattleData _charData = _playerInfoBasic.GetLeaderCharData ();
		CharBasic _myChar = _charData.GetCharBasic ();

		if (_myChar == null || _myChar._growthInfo == null) {
			_objectCharIcon.SetActive (false);
			return;
		} else {
			_objectCharIcon.SetActive (true);
		}

		_objectCharIcon.SendMessage ("OnColliderEnabled", false );
		_objectCharIcon.SendMessage ("SetCharPath", _myChar.GetCharDesignBasic (_charData._costumeCode)._uiIconImageName);
		_objectCharIcon.SendMessage ("SetStar", _myChar);
		// The max level comes from growth info, which the check above guarantees is present.
		_objectCharIcon.SendMessage ("SetLevelByData", new IconLevelData(_charData._level , _myChar._growthInfo._maxLevel));
		_objectCharIcon.SendMessage ("SetCharType", _myChar._type);
		// The same value sets the icon frame and, via SetFrameName, the frame name label.
		_objectCharIcon.SendMessage ("SetFrame", _charData._magicValue1 );

		SetFrameName (_charData._magicValue1);
	}

	void SetEventTrigger(GameObject _senderObject)
	{
		_eventTriggerObject = _senderObject;
	}

	/// <summary>
	/// Only My and Request have an action; for other types CreateTypeItem leaves this button
	/// hidden.
	/// </summary>
	public void Button1OnClick()
	{
		switch (_eType) {
		case FriendItemType.My:
			_eventTriggerObject.SendMessage( "DeleteMyFriend", _friendItem);
			break;
		case FriendItemType.Request:
			_eventTriggerObject.SendMessage( "AcceptFriend", _friendItem);
			break;

		}
	}


	/// <summary>
	/// Each of the four types maps to its own receiver method; for My this is the gift button whose
	/// label shows the time left.
	/// </summary>
	public void Button2OnClick()
	{
		switch (_eType) {
		case FriendItemType.My:
			_eventTriggerObject.SendMessage( "GiftMyFriend", _friendItem);
			break;
		case FriendItemType.Find:
			_eventTriggerObject.SendMessage( "ApplyFriend", _friendItem);
			break;
		case FriendItemType.Accept:
			_eventTriggerObject.SendMessage( "CancelApply", _friendItem);
			break;
		case FriendItemType.Request:
			_eventTriggerObject.SendMessage( "RejectRequest", _friendItem);
			break;
		}
	}

	public void Button3OnClick()
	{
		_eventTriggerObject.SendMessage( "ShowPlayerInfo", _friendItem);
	}

	/// <summary>
	/// Code 0 and a code with no resource entry both show the default text in the not-frame color;
	/// only a found entry shows its name in the frame color.
	/// </summary>
	void SetFrameName(int _framecode) {
		_labelFrameName.gameObject.SetActive (true);

		if (_framecode != 0) {			
			ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode (_framecode);
			if (_basic != null) {
				_labelFrameName.text = _basic._nameNoneBB;
				_labelFrameName.color = _frameNameColor;
			} else {
				Debug.Log("SetFrameName Null ReferenceException Code = " + _framecode.ToString());
				_labelFrameName.text = LocalTextData.GetLocalText(1760);
				_labelFrameName.color = _NotframeNameColor;
			}
		} else {
			_labelFrameName.text = LocalTextData.GetLocalText(1760);
			_labelFrameName.color = _NotframeNameColor;
		}
	}

	void SetTierIcon(DuelBattleTierBasic _tierBasic) {
		if (_tierBasic == null) {
			_objectTierIcon.SetActive (false);
			return;
		}

		_objectTierIcon.SetActive (true);
		_objectTierIcon.SendMessage ("ChangeSpriteByPath", _tierBasic._tierIconPath);
	}

	/// <summary>
	/// The new-star icon needs a non-zero rating, the mode open flag set and a matching tier; in
	/// every other case it is hidden and the sort and access-time objects move to the Change
	/// positions.
	/// </summary>
	void SetNewStarTierIcon() {
		NewStarDuelBattleModeData _data = NewStarDuelData.GetData ();
		if (_playerInfoBasic.GetPlayerNewStarDuelRating () != 0 && _data._openNewStarDuelMode != 0) {
			NewStarDuelTierBasic tierBasic = NewStarDuelData.GetTierBasic(_playerInfoBasic.GetPlayerNewStarDuelRank(), _playerInfoBasic.GetPlayerNewStarDuelRating());
			if (tierBasic != null) {
				_objectSort.transform.localPosition = _objectSortPos;
				_objectAccessTime.transform.localPosition = _objectTimePos;
				_objectNewStarTierIcon.SetActive (true);
				_objectNewStarTierIcon.SendMessage ("ChangeSpriteByPath", tierBasic._tierIconPath);
			} else {
				_objectSort.transform.localPosition = _objectSortChangePos;
				_objectAccessTime.transform.localPosition = _objectTimeChangePos;
				_objectNewStarTierIcon.SetActive (false);
			}
		} else {
			_objectSort.transform.localPosition = _objectSortChangePos;
			_objectAccessTime.transform.localPosition = _objectTimeChangePos;
			_objectNewStarTierIcon.SetActive (false);
		}
	}

}
