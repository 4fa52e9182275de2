/*
 * Activates the tab window on click and sends it SetCharEquipmentWindow with a ViewerCardInfo for
 * the equipment inventory tab.
 */
using UnityEngine;

public class LobbyButtonRune : MonoBehaviour
{
	public GameObject	_objectTabWindow;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		OnClickProcess();
	}

	void OnClickProcess()
	{
		_objectTabWindow.SetActive( true );
		_objectTabWindow.SendMessage( "SetCharEquipmentWindow", new ViewerCardInfo( ( int )InvenTabType.IT_EQUIPMENT ) );		
	}
}
