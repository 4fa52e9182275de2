/*
 * Shows received guild invitations to players not in a guild and handles viewing, declining and
 * accepting one. The invitation list is fetched at most once per five seconds; in between, the
 * grid just reopens with the data already held.
 */
using UnityEngine;

public class InvitationContain : MonoBehaviour
{
	public GameObject _objectGuildWindow;
	public GameObject _objectGrid;

	private long _refreshTick = 0;
	int _readOnlySyncTime = 5;

	private void SelectWindow()
	{
		_objectGrid.SetActive(false);

		
		if (!GuildManager.IsGuild())
		{
			if (IsSync())
			{
				//길드 초대 리스트 가져오기
				WebServerModule.instance.Request(new GuildInvitationListRequest(RequestComplete));
			}
			else
			{
				RequestComplete();
			}
		}
	}

     private void OnDisable()
     {
          if (_objectGrid != null)
          {
               if (_objectGrid.activeSelf)
               {
                    _objectGrid.SetActive(false);
               }
          }
     }

	private bool IsSync()
	{
		if(_refreshTick != 0)
		{
			// Example: with _readOnlySyncTime 5 and 3 seconds since the last fetch, 5 - 3 = 2
			// stays positive and no request goes out; after 5 seconds the result is 0, so the tick
			// resets and a fetch is allowed.
			if(Mathf.Max(0, _readOnlySyncTime - (int)((System.DateTime.Now.Ticks- _refreshTick) / System.TimeSpan.TicksPerSecond)) > 0)
			{
				return false;
			}
		}

		_refreshTick = System.DateTime.Now.Ticks;
		return true;
	}

	private void RequestComplete()
	{
		_objectGrid.SetActive(true);
	}
	private void UnSelectWindow()
	{
		_objectGrid.SetActive(false);
	}
	private void GuildInfo(GuildHomeBasic _data)
	{
		_objectGuildWindow.SetActive(true);
		_objectGuildWindow.SendMessage("ShowGuildInfoByData", new ShowGuildInfoData(_data, gameObject, false));
     }
	private void Cancellation(GuildHomeBasic _data)
	{
		WebServerModule.instance.Request(new DeleteGuildInvitationRequest(_data.GetGuildIndex(), OnCompleteDeleteGuildInvitationRequest));
	}
     private void OnAccept(GuildHomeBasic _data)
	{
		WebServerModule.instance.Request(new GuildRegisterRequest(2, _data.GetGuildIndex(), gameObject, null));
	}

	/// <summary>
	/// After a decline succeeds the grid rebuilds its list from GuildManager.
	/// </summary>
	private void OnCompleteDeleteGuildInvitationRequest()
	{
		//초대 받은 리스트 갱신
		UpdateWindow();
	}

	private void UpdateWindow()
	{
		_objectGrid.SendMessage("UpdateGridItem");
	}

	private void RegisterFreeResult()
	{
		// Asks the guild window to reload guild info after registration.
		if(_objectGuildWindow != null)
		{
			_objectGuildWindow.SendMessage("GetGuildInfo");
		}
	}

	private void RegisterRequetResult()
	{
		GameUtil.Log("결과값이 0 이 오면 안되는....");
	}
}
