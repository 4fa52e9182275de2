/*
 * Shows a player info window with tabs, each tab button paired with a content object at the same
 * array index. SetPlayerInfoCardWindow stores the open data, looks up that user's info card and
 * selects the tab whose unique index matches. OnSelect shows the content for the chosen tab and
 * passes it the card data, and hides the content of every other tab. Inactive buttons are skipped
 * everywhere, so their content is never switched.
 */
using UnityEngine;

/// <summary>
/// Open request for the window: the target user index, the tab to open and an optional object to
/// notify.
/// </summary>
public struct PlayerInfoCardData
{
	private uint _targetUserIndex;

	private int _targetTabIndex;

	private GameObject _objectEventTrigger;

	public PlayerInfoCardData(uint _userIndex, int _tabIndex, GameObject _obj = null)
	{
		_targetUserIndex = _userIndex;
		_targetTabIndex = _tabIndex;
		_objectEventTrigger = _obj;
	}

	public uint GetTargetUserIndex()
	{
		return _targetUserIndex;
	}

	public int GetTargetTabIndex()
	{
		return _targetTabIndex;
	}

	public GameObject GetObjectEventTrigger()
	{
		return _objectEventTrigger;
	}
}
public class PlayerInfoCardWindow : MonoBehaviour
{
	/// <summary>
	/// Tab buttons. Each entry at index i controls the entry at the same index in
	/// _objectContainList, so that array must be at least as long as this one.
	/// </summary>
	public GameObject[] _objectButtonList;

	public GameObject[] _objectContainList;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private PlayerInfoCardData _openData;

	private void Awake()
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			if (_objectButtonList[i].activeSelf)
			{
				// Only buttons that are active when the window wakes are given this window as
				// their parent.
				_objectButtonList[i].SendMessage("SetObjectParent", base.gameObject);
			}
		}
	}

	private void SetPlayerInfoCardWindow(PlayerInfoCardData _data)
	{
		_openData = _data;
		_gamePlayerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_openData.GetTargetUserIndex());
		OnFixedSelect(_openData.GetTargetTabIndex());
	}

	private void OnFixedSelect(int _index)
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			if (!_objectButtonList[i].activeSelf)
			{
				continue;
			}
			TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
			// Tabs are matched by the TabButton unique index, not by array position.
			if (tabButton != null && _index == tabButton._uniqueIndex)
			{
				_objectButtonList[i].SendMessage("SelectTab");
			}
		}
	}

	private void OnSelect(int _index)
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			if (!_objectButtonList[i].activeSelf)
			{
				continue;
			}
			TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
			if (tabButton != null)
			{
				if (_index != tabButton._uniqueIndex)
				{
					_objectButtonList[i].SendMessage("UnSelectTab");
					// Only content objects whose buttons are active and carry a TabButton are
					// switched.
					_objectContainList[i].SetActive(false);
				}
				else
				{
					_objectContainList[i].SetActive(true);
					// The card data stored by SetPlayerInfoCardWindow is passed on, so that method
					// must run before a tab is selected.
					_objectContainList[i].SendMessage("SelectWindow", _gamePlayerInfoBasic);
				}
			}
		}
	}

	private void CompleteDeleteFriend()
	{
		// Nothing is sent when the window was opened without an event trigger.
		if (_openData.GetObjectEventTrigger() != null)
		{
			_openData.GetObjectEventTrigger().SendMessage("CompleteDeleteFriend");
		}
	}
}
