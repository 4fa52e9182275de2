/*
 * Opens the shared message box and passes it the received message data.
 */
using UnityEngine;

public class GuildWindowReciver : MonoBehaviour 
{
	public GameObject _messageBox;

	void MessageSend(MessageBoxData _data)
	{
		_messageBox.SetActive(true);
		_messageBox.SendMessage("SetMessageBox", _data);
	}

}
