/*
 * Keeps one lazily created manager object that asks the server for guild war date info and tells
 * waiting windows when the answer arrives. Callers register a receiver through
 * CheckStartGuildWarDateInfo, and while a request is pending further calls only add receivers, so
 * many callers share one request. The reply callback then sends a matching check for a player with
 * a guild whose match state is none, searching or matched. It messages each receiver still active
 * in the hierarchy, then empties the list, inactive ones included.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarStateCheckManager : MonoBehaviour
{
	private static GuildWarStateCheckManager _instance;
	public static GuildWarStateCheckManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject managerObject = new GameObject();
				if (managerObject != null)
				{
					managerObject.name = "_GuildWarStateCheckManager";
					_instance = managerObject.AddComponent<GuildWarStateCheckManager>();
				}
			}
			return _instance;
		}
	}

	private bool _isRequest = false;

	List<GameObject> _objectEventReceiveList = new List<GameObject>();

	void OnApplicationPause(bool paused)
	{
		//게임 포어 그라운드 진입시점에
		if (paused == false)
		{
			// Resuming the app re-runs the check with no receiver.
			CheckStartGuildWarDateInfo(null);
		}
	}

     //길드 시작 날짜 상황 확인 (내부에서 길드 하나이라도 전쟁관련 단계가 있는지 유무 확인용) 
     public void CheckStartGuildWarDateInfo(GameObject _object)
     {
          if (_object != null)
          {
               if (!_objectEventReceiveList.Contains(_object))
               {
                    _objectEventReceiveList.Add(_object);
               }
          }

          GameUtil.Log("CheckStartGuildWarDateInfo");

          // Set here and cleared first in the reply callback; without it each caller would send
          // its own request.
          if (!_isRequest)
          {
               _isRequest = true;
               WebServerModule.instance.Request(new GuildwarDateInfoRequest(OnGuildWarGlobalStateCheckProcess));
          }
     }

	//접속시간 확인창
	void OnGuildWarGlobalStateCheckProcess()
	{
		_isRequest = false;

		uint _userGuildIndex = GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();

		if (_userGuildIndex == 0)
		{
               GameUtil.Log("Not Guild member EndCheckProcess");
		}
		else
		{
			switch (GuildWarManager.GetGuildWarMatchType())
			{
				case GuildWarMatchType.NONE:
				case GuildWarMatchType.GWMT_SERCHING:
				case GuildWarMatchType.GWMT_MATCH:
					WebServerModule.instance.Request(new GuildwarMatchingCheckRequest(_userGuildIndex, null));
					break;
			}
		}

		
		for(int i = 0; i < _objectEventReceiveList.Count; ++i)
		{
			if(_objectEventReceiveList[i] != null && _objectEventReceiveList[i].activeInHierarchy)
			{
				_objectEventReceiveList[i].SendMessage("OnCompleteGlobalStateCheckProcess");	
			}
		}
		_objectEventReceiveList.Clear();
	}
}
