/*
 * Activates the tab window on click, sends it SetCharSoulItemWindow with a ViewerCardInfo for the
 * soul item inventory tab, then sends SelectWindow.
 */
using UnityEngine;

public class LobbyButtonSoulItem : MonoBehaviour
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
		_objectTabWindow.SendMessage( "SetCharSoulItemWindow", new ViewerCardInfo( ( int )InvenTabType.IT_SOULITEM ) );
		_objectTabWindow.SendMessage ("SelectWindow");
	}
}
