/*
 * Shows one mission as a grid row. SetData takes a mission inventory entry and its mission data,
 * then fills the title and progress text, sets the buttons and state text for the mission state,
 * and hands reward properties to the icon children. The two click handlers pass the stored entry
 * or data to whatever object SetEventTrigger registered, so clicks do nothing until it is set.
 * Reward icons get this row as their own trigger, and their selections come back through
 * OnSelectRewardIcon, which opens a card viewer for that reward.
 */
using UnityEngine;

public class CharEventMissionGridItem : MonoBehaviour
{
	//그리드 관련
	public GameObject		_objectGetRewardIcon;
	public GameObject		_objectSubjectText;
	public GameObject		_objectProgress;
	public GameObject		_objectMissionStateText;

	//버튼 관련
	public GameObject		_objectRewardButton;
	public GameObject		_objectQuickMoveButton;

	public GameObject[]		_objectRewardIconList;
	public GameObject[]		_objectRewardGetIconList;

	GameObject				_objectEventTrigger = null;

	MissionDataBasic		_missionDataBasic;
	MissionInvenBasic		_missionInvenBasic;

	/// <summary>
	/// Hides every got-reward mark on each enable, so a reused row starts clean; SetButtonState
	/// turns them back on only for MIS_GOTREWARD.
	/// </summary>
	void OnEnable()
	{
		for (int i = 0; i < _objectRewardGetIconList.Length; ++i)
		{
			_objectRewardGetIconList[i].SetActive(false);
		}
	}

	public void OnClickGetReward()
	{		
		if (_objectEventTrigger != null)
			_objectEventTrigger.SendMessage("OnGetReward", _missionInvenBasic);
	}

	public void OnClickQuickMove()
	{
		if (_objectEventTrigger != null)
			_objectEventTrigger.SendMessage("OnQuickMove", _missionDataBasic);
	}

	void SetEventTrigger(GameObject _eventTrigger)
	{
		_objectEventTrigger = _eventTrigger;
	}

	/// <summary>
	/// A null entry or null mission data returns early and skips all display updates; the three
	/// setters after it read both stored fields.
	/// </summary>
	void SetData(MissionInvenBasic _basic)
	{
		if (_basic == null)
			return;

		_missionInvenBasic = _basic;

		MissionDataBasic dataBasic = _missionInvenBasic.GetMissionDataBasic();
		if (dataBasic == null)
			return;

		_missionDataBasic = dataBasic;

		SetProgressText();
		SetButtonState();
		SetRewardIcon();
	}

	void SetProgressText()
	{
		//타이틀 설정
		_objectSubjectText.SendMessage("SetText", _missionDataBasic._name);

		//미션 진행도 설정
		int mission = _missionDataBasic._successItemCount;

		_objectProgress.SetActive(false);

		// A required count of zero leaves the progress object hidden.
		if (mission != 0)
		{
			string text = string.Empty;

			int curCount = _missionInvenBasic.GetCurrentMissionCount();

			// Three display cases: a count equal to the target, e.g. 5 of 5, uses one color tag; a
			// negative count is shown as full; anything else, e.g. 2 of 5, colors the two numbers
			// separately.
			if (curCount == mission)
				text = string.Format("[00FF00]{0}/{1}", curCount, mission);
			else if (curCount < 0)
			{
				curCount = mission;
				text = string.Format("[86D240]{0}/{1}", curCount, mission);
			}
			else
				text = string.Format("[C85050]{0}[-]/[86D240]{1}", curCount, mission);

			_objectProgress.SetActive(true);
			_objectProgress.SendMessage("SetText", text);
		}
	}

	void SetRewardIcon()
	{
		int iconCount = _missionDataBasic.GetRewardCount();

		if (iconCount > 0)
		{
			if(_objectRewardIconList != null && _objectRewardIconList.Length > 0)
			{
				// The icon array must hold at least GetRewardCount entries, because indexing is
				// checked only against an empty or null array.
				for (int i = 0; i < iconCount; i++)
				{
					MissionRewardPropeties reward = _missionDataBasic.GetRewardProperties(i);

					_objectRewardIconList[i].SetActive(true);
					// Registering this row as the icon's trigger routes icon selection back to
					// OnSelectRewardIcon.
					_objectRewardIconList[i].SendMessage("SetEventTrigger", gameObject);
					_objectRewardIconList[i].SendMessage("SetRewardIcon", reward);

					//받을수 있는 아이콘 세팅은 미션 상태에 따라 결정된다.
				}
			}
		}
	}

	void SetGetRewardIcon(bool _isActive)
	{
		int iconCount = _missionDataBasic.GetRewardCount();

		if (iconCount > 0)
		{
			if (_objectRewardGetIconList != null && _objectRewardGetIconList.Length > 0)
			{
				// Same rule as SetRewardIcon: this array needs at least as many entries as the
				// reward count.
				for (int i = 0; i < iconCount; ++i)
				{
					_objectRewardGetIconList[i].SetActive(_isActive);
				}
			}
		}
	}

	void SetButtonState()
	{
		// States other than the three handled cases leave every button and text object as it was.
		switch (_missionInvenBasic.GetMissionInvenState())
		{
		case MissionInvenState.MIS_GOTREWARD:
			SetGetRewardIcon(true);
			_objectMissionStateText.SetActive(true);
			_objectMissionStateText.SendMessage("SetText", LocalTextData.GetLocalText(1095));
			_objectRewardButton.SetActive(false);
			_objectQuickMoveButton.SetActive(false);
			break;

		case MissionInvenState.MIS_GOING:
			SetGetRewardIcon(false);
			_objectRewardButton.SetActive(false);

			// 이동 링크 버튼 on/off
			if (_missionInvenBasic.GetMissionDataBasic()._windowType > -1)
			{
				_objectQuickMoveButton.SetActive(true);
				_objectMissionStateText.SetActive(false);
			}
			else
			{
				_objectMissionStateText.SetActive(true);
				_objectMissionStateText.SendMessage("SetText", LocalTextData.GetLocalText(1362));
			}
			break;

		case MissionInvenState.MIS_CLEAR:
			SetGetRewardIcon(false);
			_objectRewardButton.SetActive(true);
			_objectQuickMoveButton.SetActive(false);
			_objectMissionStateText.SetActive(false);
			break;

		default:
			break;
		}
	}

	void OnSelectRewardIcon( MissionRewardPropeties _propeties)
	{
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_propeties._elementType, _propeties._resourceCode, _propeties._count, 0, 0, null, null, "OnCompleteClose", false));
		}
	}

}
