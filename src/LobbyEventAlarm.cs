/*
 * EventAlarmManager keeps two static alarm lists that skip duplicates; the lobby list ignores
 * inserts, removals and reads unless the loaded level is the lobby. LobbyEventAlarm polls that
 * lobby list every second. While none of its check objects is active it takes the head alarm,
 * slides it in as a banner, removes it from the list and holds for three seconds. Once the list is
 * empty it fades the banner out. Accepting an arena friendly match alarm opens a yes/no box, and
 * confirming it opens the matching window with the stored user index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class EventAlarmManager
{
	/// <summary>
	/// Static, so both lists keep their contents across scene loads for the life of the app.
	/// </summary>
	static List<EventAlarmBasic> _eventAlarmList = new List<EventAlarmBasic>();
	static List<LobbyEventAlarmBasic> _lobbyEventAlarmList = new List<LobbyEventAlarmBasic>();

	public static void InsertEventAlarmItem(EventAlarmBasic _data)
	{
		if (_eventAlarmList.Contains(_data))
			return;
		GameUtil.Log("EventAlarmManager : _eType :"+_data._eType +" _text :"+ _data._text +" _title :"+ _data._title );
		_eventAlarmList.Add(_data);
	}

	public static void RemoveEventAlarmItem(EventAlarmBasic _data)
	{
		if (_eventAlarmList.Contains(_data))
			_eventAlarmList.Remove(_data);
	}

	public static void RemoveEventAlarmItemByMissionCode(int _code)
	{
		// The break is needed: the count is cached, and removing shifts later items down, so
		// continuing would index past the end. Only the first match is removed.
		for (int i = 0, cnt = _eventAlarmList.Count; i < cnt; ++i)
		{
			if (_eventAlarmList[i]._magicCode == _code)
			{
				_eventAlarmList.Remove(_eventAlarmList[i]);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the head without removing it.
	/// </summary>
	public static EventAlarmBasic GetEventAlarmItem()
	{
		if (_eventAlarmList.Count > 0)
			return _eventAlarmList[0];
		return null;
	}

	public static int GetEventAlarmCount()
	{
		return _eventAlarmList.Count;
	}

	public static void InsertLobbyEventAlarmItem(LobbyEventAlarmBasic _data)
	{
		if( LoadingManager.GetLoadLevel() != (int)SceneState.STATE_LOBBY )
			return;
		if (_lobbyEventAlarmList.Contains(_data))
			return;
		_lobbyEventAlarmList.Add(_data);
	}

	public static void RemoveLobbyEventAlarmItem(LobbyEventAlarmBasic _data)
	{
		if (LoadingManager.GetLoadLevel() != (int)SceneState.STATE_LOBBY)
			return;
		if (_lobbyEventAlarmList.Contains(_data))
			_lobbyEventAlarmList.Remove(_data);
	}

	public static LobbyEventAlarmBasic GetLobbyEventAlarmItem()
	{
		if (LoadingManager.GetLoadLevel() != (int)SceneState.STATE_LOBBY)
			return null;
		if (_lobbyEventAlarmList.Count > 0)
			return _lobbyEventAlarmList[0];
		return null;
	}

	/// <summary>
	/// Unlike GetLobbyEventAlarmItem this count is not limited to the lobby, so outside it Process
	/// can see a nonzero count, get null, and ShowAlram only logs.
	/// </summary>
	public static int GetLobbyEventAlarmCount()
	{
		return _lobbyEventAlarmList.Count;
	}
};

public class LobbyEventAlarm : MonoBehaviour
{
	public GameObject		_objectMessage;
	public Transform		_moveObject;
	public GameObject[]		_objectChilds;
	public GameObject[]		_objectActiveCheckList;

	private LobbyEventAlarmBasic _currentAlarmBasic = null;

	Vector3 _startPos;
	Vector3 _targetPos1 = new Vector3(-400,0,0);
	Vector3 _targetPos2 = new Vector3(-400,0,0);
	Vector3 _originMoveObjectPos = Vector3.zero;

	/// <summary>
	/// Set in OnClickAccept and read back in OnMsgOk.
	/// </summary>
	uint								_arenaInviteUserIndex;
	LobbyEventAlarmMsgType				_msgType;

	void Awake()
	{
		// Saved once so OnClickClose can put the banner back where it started.
		_originMoveObjectPos = _moveObject.localPosition;
	}

	public void OnClickAccept()
	{
		if (_currentAlarmBasic == null )
			return ;

		if (_currentAlarmBasic._type == LobbyEventAlarmType.LEAT_ARENA_FRIENDLY_MATCH)
		{
			if (FindObjectManager.instance != null)
			{
				if (ArenaManager.IsAbleMatching(true) == false)
					return;

				// A failed attack-character check shows a message box and stops; a failed matching
				// check stops without one.
				if (ArenaManager.IsAbleAttackCharCheck() == false)
				{
					if (FindObjectManager.instance)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(	LocalTextData.GetLocalText(1824), null,
																						MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE,
																						string.Empty, string.Empty,
																						"GUI1*textbar_char1"));
					return;
				}
				_msgType = LobbyEventAlarmMsgType.LEAMT_ARENA_INVITE;
				_arenaInviteUserIndex = _currentAlarmBasic ._magicValue;
				// The "@" in the local text is replaced with the alarm's string value before the
				// yes/no box opens, with this object as the receiver.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1863).Replace("@",_currentAlarmBasic ._magicValueString), this.gameObject,
																			MsgBoxType.MSG_YESNO, 0, 2170, 1693));
			}
		}
	}
	
	public void OnClickClose()
	{
		// Stops the polling and any slide in progress, resets the banner, then starts polling
		// again.
		StopAllCoroutines();
		_moveObject.localPosition = _originMoveObjectPos;
		StartCoroutine("Process");
	}

	void OnMsgOk()
	{
		// Does something only for the arena invite that OnClickAccept stored.
		if (_msgType == LobbyEventAlarmMsgType.LEAMT_ARENA_INVITE)
		{
			if (FindObjectManager.instance != null)
			{
				GameObject window = FindObjectManager.instance.GetObject("ArenaMatchingWindow");
				if (window != null)
				{
					window.SetActive(true);
					window.SendMessage("OnAcceptArenaFriendlyMatch", _arenaInviteUserIndex);
				}
			}
		}
	}

	void OnMsgX()
	{

	}

	void OnEnable()
	{
		StartCoroutine("Process");
	}

	void OnDestory()
	{
		StopCoroutine("ShowAlram");
	}

	/// <summary>
	/// Returns true only when no listed object is active in the hierarchy; null entries are skipped
	/// and an empty list returns true.
	/// </summary>
	bool CheckActiveList()
	{
		int count = _objectActiveCheckList.Length;
		for (int i = 0; i < count; i++)
		{
			if (_objectActiveCheckList[i] == null)
				continue;
			if (_objectActiveCheckList[i].activeInHierarchy)
				return false;
		}
		return true;
	}

	/// <summary>
	/// With two queued alarms the first shows, waits 3 s plus 1 s, then the second shows. A blocked
	/// check retries every second. The fade runs once, when the queue becomes empty after a show.
	/// </summary>
	IEnumerator Process()
	{
		bool isShow = false;
		while (true)
		{
			if (EventAlarmManager.GetLobbyEventAlarmCount() > 0)
			{
				if (CheckActiveList())
				{
					LobbyEventAlarmBasic data = EventAlarmManager.GetLobbyEventAlarmItem();

					_currentAlarmBasic = data;
					isShow = true;
					StopCoroutine("ShowAlram");
					StartCoroutine("ShowAlram", data);
					// Removed as soon as its display starts, so the next loop sees the remaining
					// count.
					EventAlarmManager.RemoveLobbyEventAlarmItem(data);
					yield return new WaitForSeconds(3);
				}
			}
			else if (isShow)
			{
				FadeOut();
				isShow = false;
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Snaps to zero, eases to _targetPos1 over 0.2 s with a slow start, then eases to _targetPos2
	/// over 0.1 s. Dividing deltaTime by timeScale turns it back into real time, e.g. 0.01 at scale
	/// 0.5 counts as 0.02. At scale zero progress stops and no division by zero occurs.
	/// </summary>
	IEnumerator ShowAlram(LobbyEventAlarmBasic _data)
	{
		_moveObject.localPosition = Vector3.zero;

		if (_data != null)
		{
			_objectMessage.SendMessage("SetText", _data._text);
		}
		else
		{
			GameUtil.Log("LobbyEventAlarm : is null.");
			yield break;
		}

		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._lobbyEventAlarm);

		SetColorObject();

		float moveSeconds = 0.2f;
		float currentTime = 0;

		_startPos = _moveObject.localPosition;
		while (true)
		{
			if (Time.timeScale > 0)
			{
				currentTime += Time.deltaTime / Time.timeScale;
				if (currentTime >= moveSeconds)
				{
					_moveObject.localPosition = _targetPos1;
					break;
				}
				_moveObject.localPosition = _startPos - (_startPos - _targetPos1) * (1 - Mathf.Cos((currentTime / moveSeconds) * (Mathf.PI * 0.5f)));
			}
			yield return null;
		}

		moveSeconds = 0.1f;
		currentTime = 0;

		_startPos = _moveObject.localPosition;
		while (true)
		{
			if (Time.timeScale > 0)
			{
				currentTime += Time.deltaTime / Time.timeScale;
				if (currentTime >= moveSeconds)
				{
					_moveObject.localPosition = _targetPos2;
					break;
				}
				_moveObject.localPosition = _startPos - (_startPos - _targetPos2) * (1 - Mathf.Cos((currentTime / moveSeconds) * (Mathf.PI * 0.5f)));
			}
			yield return null;
		}
	}

	/// <summary>
	/// Stops any running fade and sets every child to opaque white; the array needs at least one
	/// entry.
	/// </summary>
	void SetColorObject()
	{
		_objectChilds[0].SendMessage("StopFadeEffect");
		_objectChilds[0].SendMessage("SetColor", new Color(1,1,1,1));
		for (int i = 1; i < _objectChilds.Length ; i++)
		{
			_objectChilds[i].SendMessage("StopFadeEffect");
			_objectChilds[i].SendMessage("SetColor", new Color(1, 1, 1, 1));
		}	
	}

	void FadeOut()
	{
		float time = 0.5f;
		_objectChilds[0].SendMessage("StartFadeEffect", new ColorFadeData(new Color(1, 1, 1, 1), 0, new Color(1, 1, 1, 0), time));
		for (int i = 1; i < _objectChilds.Length; i++)
			_objectChilds[i].SendMessage("StartFadeEffect", new ColorFadeData(new Color(1, 1, 1, 1), 0, new Color(1, 1, 1, 0), time));
		// After the fade length the banner moves back to zero, ready for the next show.
		StartCoroutine("ProcessFadeOutEnd", time);
	}

	IEnumerator ProcessFadeOutEnd(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		_moveObject.localPosition = Vector3.zero;
	}
}
