/*
 * Base filter button. A click sends its own index to the event trigger as OnClickButton, and
 * SetButton highlights the button only when the sent index equals its own.
 */
using UnityEngine;

public class BattleHistoryFilterButton : MonoBehaviour 
{
	public int 					_buttonIndex;
	public GameObject 			_objectTitle;
	public GameObject			_objectEventTrigger;

	public void OnClickButton()
	{
		if( null != _objectEventTrigger && true == _objectEventTrigger.activeInHierarchy )
		{
			_objectEventTrigger.SendMessage( "OnClickButton", _buttonIndex );
		}
	}

#region [ EventMessage ]

	private void SetButton( int _buttonIndex )
	{
		// Only the button whose index matches gets SetWidgetColor true; all the others get false.
		gameObject.SendMessage( "SetWidgetColor", ( this._buttonIndex == _buttonIndex ) );
	}

#endregion	
}
