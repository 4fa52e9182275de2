using UnityEngine;

/// <summary>
/// Toggle button that calls the window's select or unselect function by name on each press.
/// </summary>
public class BattleReadyExtendDeckOutButton : MonoBehaviour
{
	public GameObject _objectBattleReadyExtendWindow = null;  // BattleReadyExtendWindow 프리팹

	public GameObject _objectSelected = null;	// 선택 했을 시 활성화되는 타일 오브젝트
	public string _selectFunction = null;       // BattleReadyExtendWindow의 선택되었을 때의 함수
	public string _unSelectFunction = null;     // BattleReadyExtendWindow의 선택이 해제되었을 때의 함수
	private bool _isSelected = false;           // 선택이 되었을 시 true, 해제되었을 시 false

	#region UNITY_FUNCTION
	void OnEnable()
	{	// 활성화 됐을 때, 상태초기화
		_isSelected = false;
		_objectSelected.SetActive(_isSelected);
	}
	#endregion

	#region MY_METHOD
	// BattleReadyExtendDeckOutButton에 직접 적용되는 버튼 PressButton Callback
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

	// 취소패킷을 보내지 않는 팝업창 Callback
	void OnSelectCancel()
	{
		// Clears the selected state without calling the unselect function, so the window is not
		// notified again.
		if(_isSelected)
		{
			_isSelected = !_isSelected;
			_objectSelected.SetActive(_isSelected);
		}
	}
	#endregion
}
