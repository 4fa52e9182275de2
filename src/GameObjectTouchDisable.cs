/*
 * Deactivates its own GameObject whenever it receives OnClose.
 */
using UnityEngine;

public class GameObjectTouchDisable : MonoBehaviour 
{
	public void OnClose()
	{
		gameObject.SetActive( false );
	}
}
