/*
 * Activates the attendance window on click and sends it OnAttendanceWindow with AE_ALREADY.
 */
using UnityEngine;

public class LobbyButtonAttendance : MonoBehaviour
{
	public GameObject	_objectTabWindow;
	
	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		_objectTabWindow.SetActive( true );
		_objectTabWindow.SendMessage( "OnAttendanceWindow", AttendanceEvent.AE_ALREADY );
	}
}
