/*
 * Announces that the current world boss was finished. On enable it shows the boss's completion
 * text and image and the name of the player who finished it. When that player's info card reports
 * IsSync as true, it requests the other user's data from the web server, and OnCompletePlayerInfo
 * rewrites the name when the request completes. OnClose tells the trigger object to show the
 * mission complete view, then hides this window.
 */
using UnityEngine;

public class WorldBossCompleteAlram : MonoBehaviour 
{
	public GameObject _objectTitle;
	public GameObject _objectBackground;
	public GameObject _objectFinishUser;

	private GameObject _objectEventTrigger;

	private void OnEnable()
	{
		WorldBossBasic worldBoss = WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
		if (worldBoss == null)
		{
			return;
		}

		_objectTitle.SendMessage("SetText", worldBoss._lobbyCompleteAlramText);
		_objectBackground.SendMessage("ChangeSpriteByPath", worldBoss._completeImagePath);

		GamePlayerInfoCardBasic playerInfoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(WorldBossManager.BossInfo.FinishOwnerIndex);
		if (playerInfoCard.IsSync() == true)
		{
			WebServerModule.instance.Request(new OtherUserDataRequest(WorldBossManager.BossInfo.FinishOwnerIndex, OnCompletePlayerInfo));
		}

		// The name is set at once from the current card, so the field is filled even while a
		// request is still pending.
		SetFinishUserName(playerInfoCard.GetPlayerName());
	}

	private void OnCompletePlayerInfo()
	{
		GamePlayerInfoCardBasic playerInfoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(WorldBossManager.BossInfo.FinishOwnerIndex);
		SetFinishUserName(playerInfoCard.GetPlayerName());
	}

	private void SetFinishUserName(string _userName)
	{
		_objectFinishUser.SendMessage("SetText", string.Format("{0}{1}", LocalTextData.GetLocalText(2754), _userName));
	}

	public void OnClose()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
		{
			_objectEventTrigger.SendMessage("ShowMissionComplete");
		}

		this.gameObject.SetActive(false);
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}
}
