/*
 * Popup panel for one territorial object: SetTerritorialInvenBasic fills the title, the defending
 * character icons, the state panel and the reward icons from a TerritoryInvenBasic. SetState picks
 * one of four panels (empty, extraction, complete, looting) depending on ownership and inventory
 * state and stores it in _infoType, which SetReward, OnSelectTrigger and the ProcessReward
 * coroutine all read afterwards. Reward icons are instantiated once in Awake and reparented into
 * the alone, left or right slot as needed. While extraction time remains, ProcessReward refreshes
 * the resource count or the looting panel every second, pausing with the application.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public enum TerritorialObjectInfoType
{
	TOIT_NONE,
	TOIT_EMPTY,
	TOIT_EXTRACTION,
	TOIT_COMPLETE,
	TOIT_LOOTING
}
public class TerritorialObjectInfo : MonoBehaviour 
{
	public string _defenceSuccessBBCode = "[FFFFFF]";
	public string _defenceFailBBCode = "[FFFFFF]";
	public GameObject _objectTerritorialExpansion;
	public GameObject _objectCharCardSimpleWindow;


	public GameObject _objectTitle;
	public GameObject _objectDefenceNotice;
	public GameObject _objectDefenceInfo;
    public GameObject _objectUserName;
	public GameObject[] _objectCharIconList;
	public GameObject _objectEmpty;
	public GameObject _objectExtraction;
	public GameObject _objectComplete;
	public GameObject _objectLooting;

	public Transform _rewardAloneParent;
	public Transform _rewardLeftParent;
	public Transform _rewardRightParent;

	public GameObject _objectAloneRewardIconBg;
	public GameObject _objectLeftRewardIconBg;
	public GameObject _objectRightRewardIconBg;


	/// <summary>
	/// Parallel to _stringIconName by index; only slots with a non-empty name get an instance, so
	/// the rest stay null.
	/// </summary>
	GameObject[] _objectIconList = new GameObject[21];

	string[] _stringIconName = new string[21]
	{
		string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
		"ItemIcon", "ItemIcon", "CurrencyIcon", string.Empty, string.Empty, 
		string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
		string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
	};

	TerritoryInvenBasic _territoryInvenBasic;
	/// <summary>
	/// Set by SetState and read later by SetReward, OnSelectTrigger and ProcessReward, so SetState
	/// must run first.
	/// </summary>
	TerritorialObjectInfoType _infoType = TerritorialObjectInfoType.TOIT_NONE;

	Transform _transform;

	void Awake()
	{
		_transform = transform;

		for(int _loop = 0; _loop < 21; ++_loop)
		{
			if(string.IsNullOrEmpty(_stringIconName[_loop]))
			{
				continue;
			}

			// One icon instance per named slot; indices 5 and 6 are later used for the random box
			// and resource rewards.
			_objectIconList[_loop] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[_loop], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

			Transform _iconTransform = _objectIconList[_loop].transform;
			_iconTransform.parent = _transform;
			_iconTransform.localScale = Vector3.one;
			_iconTransform.localPosition = Vector3.zero;

			// Each icon child that carries a BoxCollider is handed to this object's
			// AddIgnoreObject handler.
			for(int _child = 0; _child < _iconTransform.childCount; ++_child)
            {
				Transform _childTransform = _iconTransform.GetChild(_child);

				if(_childTransform.GetComponent<BoxCollider>() == null)
				{
					continue;
				}

				gameObject.SendMessage("AddIgnoreObject", _childTransform.gameObject);
            }
			// Icons start hidden; SetResourceIcon and SetRandomBoxIcon show the ones that apply.
			_objectIconList[_loop].SetActive(false);
		}
	}

	void OnEnable()
	{
		SetPosition();
	}

	void SetPosition()
	{
		// Opens on the side away from the last touch: a touch on the right half of the screen puts
		// the panel at x = -260, otherwise at x = +260.
		if((UICamera.lastEventPosition.x) > (Screen.width * 0.5f))
		{
			_transform.localPosition = new Vector3(-260.0f, 0.0f);
		}
		else
		{
			_transform.localPosition = new Vector3(260.0f, 0.0f);
		}
	}

	void SetTerritorialInvenBasic(TerritoryInvenBasic _invenBasic)
	{
		// Stops the previous object's ProcessReward before showing a new one; a null input still
		// stops it but leaves the old data shown.
		StopAllCoroutines();

		if(_invenBasic == null)
		{
			GameUtil.Log("TerritorialMyObjectInfo - SetTerritorialInvenBasic _invenBasic is null");
			return;
		}

		_territoryInvenBasic = _invenBasic;

		// Order matters: SetState sets _infoType, which SetReward depends on.
		SetTitle();
		SetCharIcon();
		SetState();
		SetReward();
	}

	void SetTitle()
	{
		_objectTitle.SendMessage("SetText", _territoryInvenBasic.GetObjectBasic()._name);
	}

	void SetCharIcon()
	{
		List<SimpleBattleData> _list = _territoryInvenBasic.GetDeckList();

		int _objectCount = _objectCharIconList.Length;

		for(int _loop = 0; _loop < _objectCount; ++_loop)
		{
			_objectCharIconList[_loop].SendMessage("InitButton");

			// Every icon slot is reset first; slots past the deck size stay empty.
			if(_loop >= _list.Count)
			{
				continue;
			}

			_objectCharIconList[_loop].SendMessage("SetCharIcon", _list[_loop]);
		}
	}

	void SetState()
	{
		// All state widgets are hidden so only the branch below turns on what it needs.
		_objectDefenceNotice.SetActive(false);
		_objectDefenceInfo.SetActive(false);
        _objectUserName.SetActive(false);

		_objectEmpty.SetActive(false);
		_objectExtraction.SetActive(false);
		_objectComplete.SetActive(false);
		_objectLooting.SetActive(false);

		// Own territory shows the empty or extraction panels; someone else's shows the owner name
		// and the looting panel.
		if(TerritorialManager.IsMyTerritory())
		{
			TerritoryInvenState _invenState = _territoryInvenBasic.GetInvenState();

			switch (_invenState)
			{
			case TerritoryInvenState.TIS_EMPTY:

				_infoType = TerritorialObjectInfoType.TOIT_EMPTY;

				_objectDefenceNotice.SetActive(true);
				_objectEmpty.SetActive(true);
				_objectEmpty.SendMessage("SetInfo", _territoryInvenBasic);
				
				break;
			case TerritoryInvenState.TIS_EXTRACTION:

				// Win and lose counts are each wrapped in a colour code from the inspector and
				// closed with "[-]", with "@" in each template replaced by the count.
				StringBuilder _strMsg = new StringBuilder();
				_strMsg
				.Append(_defenceSuccessBBCode)
				.Append(LocalTextData.GetLocalText(2633).Replace("@", _territoryInvenBasic.WinCount.ToString()))
				.Append("[-]")
				.Append(" ")
				.Append(_defenceFailBBCode)
				.Append(LocalTextData.GetLocalText(2632).Replace("@", _territoryInvenBasic.LoseCount.ToString()))
				.Append("[-]");

				_objectDefenceInfo.SetActive(true);
				_objectDefenceInfo.SendMessage("SetText", _strMsg.ToString());

				// Remaining seconds above zero means extraction is still running; zero or less
				// shows the complete panel instead.
				if(_territoryInvenBasic.GetCompleteSeconds() > 0)
				{
					_infoType = TerritorialObjectInfoType.TOIT_EXTRACTION;

					_objectExtraction.SetActive(true);
					_objectExtraction.SendMessage("SetInfo", _territoryInvenBasic);
				}
				else
				{
					_infoType = TerritorialObjectInfoType.TOIT_COMPLETE;

					_objectComplete.SetActive(true);
					_objectComplete.SendMessage("SetInfo", _territoryInvenBasic);
				}
				break;
			}
		}
		else
		{
			_infoType = TerritorialObjectInfoType.TOIT_LOOTING;

			_objectUserName.SetActive(true);
            _objectUserName.SendMessage("SetText", TerritorialManager.CurrentOwnerID);

			_objectLooting.SetActive(true);
			_objectLooting.SendMessage("SetInfo", _territoryInvenBasic);
		}

	}

	void SetReward()
	{
		// Stops a running refresh before the icons are rebuilt; a new one starts at the end only
		// if time remains.
		StopCoroutine("ProcessReward");

		_objectAloneRewardIconBg.SetActive(false);
		_objectLeftRewardIconBg.SetActive(false);
		_objectRightRewardIconBg.SetActive(false);

		// Hides only the icons currently shown, skipping empty slots.
		for(int _loop = 0, _max = _objectIconList.Length; _loop < _max; ++_loop)
		{
			if(_objectIconList[_loop] == null || !_objectIconList[_loop].activeInHierarchy)
			{
				continue;
			}

			_objectIconList[_loop].SetActive(false);
		}


		int _rewardCount = 0;
		switch(_infoType)
		{
		case TerritorialObjectInfoType.TOIT_EMPTY:

			// The empty state passes true as the third argument to the sampling call; the other
			// states omit it.
			_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false, true);
			SetResourceIcon(_rewardCount, false);
			SetRandomBoxIcon();
			
			_objectLeftRewardIconBg.SetActive(true);
			_objectRightRewardIconBg.SetActive(true);

			break;

		case TerritorialObjectInfoType.TOIT_EXTRACTION:

			_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false);
			// Negative sampled counts are shown as 0.
			SetResourceIcon(Mathf.Max(0, _rewardCount), false);
			SetRandomBoxIcon();

			_objectLeftRewardIconBg.SetActive(true);
			_objectRightRewardIconBg.SetActive(true);

			break;

		case TerritorialObjectInfoType.TOIT_COMPLETE:

			_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false);
			SetResourceIcon(Mathf.Max(0, _rewardCount), false);
			SetRandomBoxIcon();

			break;
		// Looting shows no reward icons here; its counts are refreshed by ProcessReward instead.
		case TerritorialObjectInfoType.TOIT_LOOTING:



			break;
		}

		if (_territoryInvenBasic.GetCompleteSeconds() > 0)
		{
			StartCoroutine("ProcessReward");
		}
	}

	void SetResourceIcon(int _rewardCount, bool _isAlone)
	{
		ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(TerritorialData.GetBasicList()._rewardResourceCode);

		if (_basic != null)
		{
			// Slot 6 holds the resource icon instantiated in Awake.
			int _iconIndex = 6;

			_objectIconList[_iconIndex].SetActive(true);
			
			_objectIconList[_iconIndex].SendMessage("SetEventTrigger", gameObject);
			_objectIconList[_iconIndex].SendMessage("SetResourcesInvenBasic", _basic);
			_objectIconList[_iconIndex].SendMessage("SetItemCount", _rewardCount);
			
			// Goes in the left slot beside the random box, or in the alone slot when _isAlone is
			// true.
			_objectIconList[_iconIndex].transform.parent = (_isAlone == false) ? _rewardLeftParent : _rewardAloneParent;
			_objectIconList[_iconIndex].transform.localScale = Vector3.one;
			_objectIconList[_iconIndex].transform.localPosition = Vector3.zero;
		}
	}

	void SetRandomBoxIcon()
	{
		// Slot 5 holds the random box icon; a missing box definition just keeps it hidden.
		int _boxIndex = 5;

		RandomBoxBasic _basic = RandomBoxData.GetRandomBoxBasic( _territoryInvenBasic.GetObjectBasic()._successRandomBoxIndex );

		if(_basic == null)
		{
			_objectIconList[_boxIndex].SetActive(false);
			return;
		}

		_objectIconList[_boxIndex].SetActive(true);
		
		_objectIconList[_boxIndex].SendMessage("SetRandomBoxBasic", _basic);
		_objectIconList[_boxIndex].SendMessage("SetEventTrigger", gameObject);
		// The box index is sent as the icon's unique index, so a click on it returns that value to
		// OnSelectTrigger.
		_objectIconList[_boxIndex].SendMessage("SetUniqueIndex", (uint) _basic._index);

		_objectIconList[_boxIndex].transform.parent = _rewardRightParent;
		_objectIconList[_boxIndex].transform.localScale = Vector3.one;
		_objectIconList[_boxIndex].transform.localPosition = Vector3.zero;
	}


	void OnCharIconClick(SimpleBattleData _charData)
	{
		if(_objectCharCardSimpleWindow == null)
		{
			return;
		}

		// Wraps the clicked deck entry for the character card window; nothing happens if that
		// window is not assigned.
		BattleCharData _battleCharData = new BattleCharData(_charData);

		_objectCharCardSimpleWindow.SetActive(true);
		_objectCharCardSimpleWindow.SendMessage("SetCharacterSimpleData", _battleCharData);
	}
	
	void OnCloseEvent()
	{
		// Clears the selection in the expansion view before the panel hides itself.
		if (_objectTerritorialExpansion.activeSelf)
		{
			_objectTerritorialExpansion.SendMessage("UnSelectItem");
		}
		gameObject.SetActive(false);
	}

	void OnSelectTrigger(uint _index)
	{
		if(FindObjectManager.instance != null)
		{
			// An index equal to the object's success random box index opens the box viewer; any
			// other index opens the resource viewer.
			if(_index == _territoryInvenBasic.GetObjectBasic()._successRandomBoxIndex)
			{
				FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, (int) _index, 1, 0, 0, null, null , "OnCompleteClose", false, 0));
			}
			else
			{
				int _rewardCount = 0;

				switch(_infoType)
				{
				case TerritorialObjectInfoType.TOIT_LOOTING:
					// Each info type computes the count its own way; looting asks for the possible
					// looting count with 3 as the argument.
					_rewardCount = TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, 3);
					break;
				case TerritorialObjectInfoType.TOIT_EMPTY:
					_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false, true);
					break;
				case TerritorialObjectInfoType.TOIT_EXTRACTION:
				case TerritorialObjectInfoType.TOIT_COMPLETE:
					_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false);
					break;
				}

				FindObjectManager.instance.SetViewer(new ViewerCardInfo(6, TerritorialData.GetBasicList()._rewardResourceCode, _rewardCount, 0, 0, null, null , "OnCompleteClose", false, 0));
			}
		}
	}

	/// <summary>
	/// Runs once per second until _infoType is neither extraction nor looting, where it exits
	/// through yield break.
	/// </summary>
	IEnumerator ProcessReward()
	{
		int _rewardType = 6;
		int _rewardCount = 0;

		while(true)
		{
			switch(_infoType)
			{
			case TerritorialObjectInfoType.TOIT_EXTRACTION:

				_rewardCount = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, false);
				// Recomputes the sampled resource count each tick so the icon follows the ongoing
				// extraction.
				_objectIconList[_rewardType].SendMessage("SetItemCount", _rewardCount);
				break;

			case TerritorialObjectInfoType.TOIT_LOOTING:
				//소탕갯수 갱신 메세지 날리기... 
				if(_objectLooting != null && _objectLooting.activeInHierarchy)
				{
					_objectLooting.SendMessage("UpdateLootingCount");
				}
				break;
			default:
				yield break;
			}

			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Stops the refresh while paused and restarts it on resume; the restart happens whatever the
	/// info type, and other types end at once.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			StopCoroutine("ProcessReward");
		}
		else
		{
			StartCoroutine("ProcessReward");
		}			
	}
}
