/*
 * Holds the pending theme choice while the window is open and saves it on confirm. OnEnable seeds
 * the pending index from the saved theme and hands the list to the grid. SetSelectIllust updates
 * the index on each tap. OnClickSelect saves it, asks the settings window to refresh its icon, and
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavingThemeSelectWindow : MonoBehaviour 
{
	public GameObject _objecThemeSelectGrid;
	List<IdleModeDataBasic> _idleModeDataColorList;

	int _selectThemeIndex;
	GameObject _objectGameSettingWindow;

	void OnEnable()
	{
		_idleModeDataColorList = IdleModeBasic.GetIdleModeDataColorList();
		// Until a theme is tapped, select keeps the saved one.
		_selectThemeIndex = UserDataManager.UserData.GetIdleModeTheme();

		_objecThemeSelectGrid.SetActive(true);
		_objecThemeSelectGrid.SendMessage("SetThemeList", _idleModeDataColorList);
	}

	public void OnCloseWindow()
	{
		gameObject.SendMessage("OnClose");
	}

	public void OnClickSelect()
	{
		// 데이터 저장
		UserDataManager.UserData.SaveIdleModeTheme(_selectThemeIndex);
		// SetGameSettingWindow must be called before this, because that is the only place the
		// field is set.
		_objectGameSettingWindow.SendMessage("SetThemeSelectIcon");
		OnCloseWindow();
	}

	void SetSelectIllust(int _themeIndex)
	{
		_selectThemeIndex = _themeIndex;
	}

	void SetGameSettingWindow(GameObject objectGamesetting)
    {
        _objectGameSettingWindow = objectGamesetting;
    }

}
