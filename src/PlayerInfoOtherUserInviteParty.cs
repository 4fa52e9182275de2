using UnityEngine;

/// <summary>
/// Opens the party invite window for the player on the card, only while party raid mode is open and
/// FindObjectManager exists.
/// </summary>
public class PlayerInfoOtherUserInviteParty : MonoBehaviour
{
	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
	{
		GameUtil.Log("PlayerInfoOtherUserInviteParty : SetOtherUserInfo");
		_gamePlayerInfoBasic = _basic;
	}

	public void OnClickPartyInvite()
	{
		if (PartyRaidData.IsModeOpen() && (bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetPartyInviteWindow(_gamePlayerInfoBasic.GetUserIndex());
		}
	}
}
