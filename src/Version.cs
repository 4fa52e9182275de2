/*
 * On Awake, sends the application version string as a SetText message to its own GameObject.
 */
using UnityEngine;

public class Version : MonoBehaviour
{
	

	void Awake()
	{
		gameObject.SendMessage("SetText", Application.version);
	}

}
