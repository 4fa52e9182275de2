/*
 * Resets the user's newbie state to 0 when the object starts.
 */
using UnityEngine;

public class InitProlog : MonoBehaviour {

	void Start () 
	{
		UserDataManager.UserData.SetNewbieState( 0 );
	}
}
