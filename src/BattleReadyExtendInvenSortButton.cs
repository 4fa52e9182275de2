/*
 * A toggle button that sends _selectFunction or _unSelectFunction by name to the window and shows
 * a selected marker. Enabling resets it to unselected without sending anything, and OnSelectCancel
 * clears the marker silently.
 */
using UnityEngine;

public class BattleReadyExtendInvenSortButton : MonoBehaviour
{
	public GameObject _objectBattleReadyExtendWindow;
	public GameObject _objectSelected;
	public string _selectFunction;
	public string _unSelectFunction;

	bool _isSelected = false;

	void OnEnable()
	{
		_isSelected = false;
		_objectSelected.SetActive(_isSelected);
	}

	
	public void OnPressButton()
	{
		_isSelected = !_isSelected;
		_objectSelected.SetActive(_isSelected);
		
		if (_isSelected)
		{
			_objectBattleReadyExtendWindow.SendMessage(_selectFunction);			
		}
		else
		{
			_objectBattleReadyExtendWindow.SendMessage(_unSelectFunction);		
		}
	}
	
	void OnSelectCancel()
	{
		if (_isSelected == true)
		{
			_isSelected = !_isSelected;
			_objectSelected.SetActive(_isSelected);
		}
	}
}
