using UnityEngine;

/// <summary>
/// A tabbed window: _objectButtonList[i] (a TabButton) pairs with the panel _objectContainList[i].
/// Selecting a tab unselects the others, hides their panels (UnSelectWindow), shows its own and
/// sends it SelectWindow. The lobby links pick a tab with CurrentSelectIndex.
/// </summary>
public class TabWindow : MonoBehaviour
{
	public GameObject[] _objectButtonList;

	public GameObject[] _objectContainList;

	private void Awake()
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			if (_objectButtonList[i].activeSelf)
			{
				_objectButtonList[i].SendMessage("SetObjectParent", base.gameObject);
			}
		}
	}

	/// <summary>
	/// The window goes: its tabs are unselected (as AllUnSelectProcess does on the friends window's close), so that a
	/// tab's press selects it again on the next opening. Its buttons take no message once the window is inactive.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
			if (tabButton != null)
			{
				tabButton._selectTab = false;
			}
		}
	}

	private void CurrentSelectIndex(int _index)
	{
		OnFixedSelect(_index);
	}

	private void OnFixedSelect(int _index)
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
			if (_objectButtonList[i].activeSelf && tabButton != null && _index == tabButton._uniqueIndex)
			{
				_objectButtonList[i].SendMessage("SelectTab");
			}
		}
	}

	private void OnSelect(int _index)
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			TabButton tabButton = GameUtil.GetSafeComponent<TabButton>(_objectButtonList[i]);
			if (!_objectButtonList[i].activeSelf || tabButton == null)
			{
				continue;
			}
			if (_index != tabButton._uniqueIndex)
			{
				_objectButtonList[i].SendMessage("UnSelectTab");
				UnSelectContain(i);
			}
			else
			{
				_objectContainList[i].SetActive(true);
				_objectContainList[i].SendMessage("SelectWindow");
			}
		}
	}

	/// <summary>Unselects every tab and hides its panel, as the window closes.</summary>
	private void AllUnSelectProcess()
	{
		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			_objectButtonList[i].SendMessage("UnSelectTab");
			UnSelectContain(i);
		}
	}

	private void UnSelectContain(int _index)
	{
		if (_objectContainList[_index].activeSelf)
		{
			_objectContainList[_index].SendMessage("UnSelectWindow");
			_objectContainList[_index].SetActive(false);
		}
	}
}
