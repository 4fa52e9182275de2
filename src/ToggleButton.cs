using UnityEngine;

[RequireComponent(typeof(UIButtonColor))]
[RequireComponent(typeof(UIButtonScale))]
public class ToggleButton : MonoBehaviour
{
	public GameObject 			_targetObject		= null;		// 호출 할 타겟 오브젝트(_callFunction 을 호출 할 객체)
	public string				_callFunction		= null;		// 호출 함수 이름

	public GameObject			_itemIcon;
	public string				_checkItemName;
	public string				_unCheckItemName;
	public GameObject			_label;
	public int					_checkLocal;
	public int					_unCheckLocal;
	public bool 				_checked;						// default check 값

	private void SetCheck(bool _check)
	{
		_checked = _check;
		ToggleSet();
	}

	// 체크 ture / false 에 따라 토글 함수를 호출해 준다
	private void ToggleSet()
	{
		if(_checked)
		{
			_itemIcon.SendMessage("ChangeSpriteByName", _checkItemName);

			if(null != _label)
			{
				_label.SendMessage("SetText", LocalTextData.GetLocalText(_checkLocal) );
			}
		}
		else
		{
			_itemIcon.SendMessage("ChangeSpriteByName", _unCheckItemName);

			if(null != _label)
			{
				_label.SendMessage("SetText", LocalTextData.GetLocalText(_unCheckLocal) );
			}
		}
		
		if(_targetObject)
		{
			// Fires on every change, so a missing _callFunction on the target makes SendMessage
			// complain.
			_targetObject.SendMessage(_callFunction, _checked);
		}
	}

	void OnClick()
	{
		SetCheck(!_checked);
	}

}
