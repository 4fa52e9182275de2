/*
 * One row in the friendly-match list, showing a player's leader character icon, name and time
 * since last access. Awake creates a character icon under the leader slot and hides it. The owning
 * list then sends SetEventTrigger once and sends SetData each time the row is reused; SetData
 * fills the icon, the name and the access time, in that order. Both clicks send the stored player
 * info back to the trigger object as ShowUserInfo or StartMatching, and do nothing until
 * SetEventTrigger has run.
 */
using UnityEngine;

public class ArenaFriendlyMatchGridItem : MonoBehaviour
{
	// Leader Icon
	public Transform _transformLeaderChar = null;
	// User Name
	public GameObject _objectUserName = null;
	// Access Time
	public GameObject _objectAccessTime = null;

	/// <summary>
	/// The "lately" color is used for any access time of 86400 seconds or less; the normal color is
	/// used only past that.
	/// </summary>
	public Color _accessTimeColorLately;
	public Color _accessTimeColorNormal;

	// 캐릭 아이콘 
	private GameObject _objectCharIcon = null;
	private GameObject _objectEventTrigger = null;

	// 유저 정보
	private GamePlayerInfoCardBasic _gamePlayerInfoBasic = null;

	private void Awake()
	{
		// ChareIconObject 생성
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform tf = _objectCharIcon.transform;
		// Parents the icon to the leader slot and resets its local position, scale and rotation so
		// it sits centered at the prefab's own size.
		tf.parent = _transformLeaderChar;
		tf.localPosition = Vector3.zero;
		tf.localScale = Vector3.one;
		tf.localRotation = Quaternion.identity;
		// Default
		_objectCharIcon.SetActive(false);
	}

	// 유저 정보
	public void OnClickUserInfo()
	{
		if ( _objectEventTrigger != null )
		{
			_objectEventTrigger.SendMessage("ShowUserInfo", _gamePlayerInfoBasic);
		}
	}

	// 매칭 신청
	public void OnClickMatching()
	{
		if ( _objectEventTrigger != null )
		{
			_objectEventTrigger.SendMessage("StartMatching", _gamePlayerInfoBasic);
		}
	}

	private void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}

	private void SetData(GamePlayerInfoCardBasic _playerInfoBasic)
	{
		// The info is stored before the null check, so after a null input the clicks forward null
		// while the visible fields keep their old contents.
		_gamePlayerInfoBasic = _playerInfoBasic;

		if ( _gamePlayerInfoBasic == null )
		{
			return;
		}

		SetLeaderCharIcon();
		SetUserName();
		SetAccessTime();
	}

	private void SetLeaderCharIcon()
	{
		SimpleBattleData simpleBattleData = _gamePlayerInfoBasic.GetLeaderCharData();
		CharBasic	charBasic	= simpleBattleData.GetCharBasic();

		if (charBasic != null)
		{
			_objectCharIcon.SetActive(true);

			// The icon is set up entirely by messages: the frame comes from _magicValue1, the
			// image from the costume's design entry, and the level data pairs the current level
			// with the character's max level.
			_objectCharIcon.SendMessage("OnColliderEnabled", false);
			_objectCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(simpleBattleData._costumeCode)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", charBasic._type);
			_objectCharIcon.SendMessage("SetStar", charBasic);
			_objectCharIcon.SendMessage("SetFrame", simpleBattleData._magicValue1);
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(simpleBattleData._level, charBasic._growthInfo._maxLevel));
		}
		else
		{
            _objectCharIcon.SetActive(false);
            // A missing CharBasic hides the icon and logs the leader's code instead of drawing a
            // stale character.
            GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
		}
	}

    private void SetUserName()
	{
		_objectUserName.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerName());
	}

	private void SetAccessTime()
	{
		string accessTimeString = LocalTextData.GetLocalText(1029);

		int accessSecond = _gamePlayerInfoBasic.GetAccessSeconds();

		System.TimeSpan timeSpan = new System.TimeSpan(0, 0, accessSecond);
		string timeString = string.Empty;

		Color timeColor = _accessTimeColorNormal;

		// Picks one unit by size: 90000 seconds shows TimeSpan.Days (1) with text 2012; 7500
		// seconds shows 2 hours 5 minutes; 120 seconds shows 2 minutes. Each unit replaces the
		// "[1]" slot in text 1029.
		if ( accessSecond > 86400 )
		{
			timeString = string.Format("{0}{1}", timeSpan.Days, LocalTextData.GetLocalText(2012));
			accessTimeString = accessTimeString.Replace("[1]", timeString);
		}
		else
		{
			if ( accessSecond > 3600 )
			{
				timeString = string.Format("{0}{1} {2}{3}", timeSpan.Hours, LocalTextData.GetLocalText(10), timeSpan.Minutes, LocalTextData.GetLocalText(2010));
				accessTimeString = accessTimeString.Replace("[1]", timeString);
			}
			else if ( accessSecond > 60 )
			{
				timeString = string.Format("{0}{1}", timeSpan.Minutes, LocalTextData.GetLocalText(2010));
				accessTimeString = accessTimeString.Replace("[1]", timeString);
			} 
			else
			{
				// Sixty seconds or less, including zero or negative values, replaces the whole
				// template with text 2485 rather than filling "[1]".
				accessTimeString = LocalTextData.GetLocalText(2485);
			}

			timeColor = _accessTimeColorLately;
		}

		_objectAccessTime.SendMessage("SetText", accessTimeString);
		_objectAccessTime.SendMessage("SetTextColor", timeColor);
	}
}
