using UnityEngine;

public class SpecialModeContain : MonoBehaviour 
{
	public GameObject	_objectGrowthModeWindow = null;

	public int 			_tabIndex = 0;

	/// <summary>
	/// Tells the growth dungeon window which tab this entry stands for, so the window's buttons
	/// select the matching tab.
	/// </summary>
	void SelectWindow()
	{	
		//성장 던전 윈도우의 버튼의 탭 인덱스를 세팅해주자 
		_objectGrowthModeWindow.SendMessage("SelectSpecialTabIndex", _tabIndex);
	}
	
	void UnSelectWindow()
	{	
		
	}
}
