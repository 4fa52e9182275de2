/*
 * Registers the window with the back-button handling while it is enabled. OnClose hides both the
 * window and the grid object.
 */
using UnityEngine;

public class VoiceWindow : MonoBehaviour
{
	public GameObject _objectGride;
	
	private void OnEnable()
	{   
		BackButtonManager.OpenWindow( gameObject );
	}
	
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow( gameObject );
	}
	
	public void OnClose()
	{
		gameObject.SetActive( false );
		_objectGride.SetActive(false);
	}
}
