using UnityEngine;

/// <summary>
/// Opens the device's mail form to the customer center with the player's ids filled in.
/// </summary>
public class EmailCenter
{
	public void OnSetEmailForm()
	{
		string _body = "UserIndex : " + UserDataManager.UserData.GetUserIndex() + "\nID : " + UserDataManager.UserData.GetID() + "\nVersion : " + Application.version;
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString("Customer Center") + "&body=" + System.Uri.EscapeDataString(_body));
	}
}
