/*
 * Activates the assigned tab window on click; does nothing when none is set.
 */
using UnityEngine;

public class LobbyButtonTabFriend : MonoBehaviour
{
	public GameObject	_objectTabWindow;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		_objectTabWindow.SetActive( true );
	}
}
