/*
 * While enabled, refreshes a lobby scout banner's badges once a second. It shows a free badge when
 * daily free scouts remain. Otherwise it shows an end badge or a new badge, based on events of the
 * configured types.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyScoutShopRateUpRemainTimeCheck : MonoBehaviour {
	public GameObject _objectEnd;
	public GameObject _objectNew;
	public GameObject _objectFree;
	public EventDataBasicType[] _eventType;

	void OnEnable ()
	{
		StartCoroutine("CheckRateUpRemainTimeCheck");
	}

	void OnDisable ()
	{
		StopAllCoroutines();
	}

	IEnumerator CheckRateUpRemainTimeCheck ()
	{
		// Read once per enable, so a changed hour threshold takes effect only on the next enable.
		int _newHour = ShopGoodsData.GetScoutBannerNewHours();

		while(true)
		{			
			if(!isFreeScoutCount())
			{
				bool _isEndEvent = false;
				bool _isNewEvent = false;

				for(int j=0, _cacheJ = _eventType.Length; j < _cacheJ; ++j)
				{
					List<EventDateData> _currentEventList = EventDateManager.GetEventListByType(3,(int)_eventType[j]);
					
					for(int i=0, _cacheI = _currentEventList.Count; i < _cacheI; ++i)
					{
						if(_currentEventList[i].IsEndEvent())
						{
							continue;
						}

						// Below one day, the new flag is set when _newHour exceeds the remaining
						// hours, for example 24 against 5. Once it is true, later events cannot
						// clear it.
						if(GameUtil.GetRemainDay(_currentEventList[i].GetEventStartSec()) < 1)
						{
							if(_isNewEvent)
								continue;

							int _remainHour = GameUtil.GetRemainHour(_currentEventList[i].GetEventStartSec());
							_isNewEvent = _newHour > _remainHour;
						}
						else if(GameUtil.GetRemainDay(_currentEventList[i].GetEventRemainSec()) < 1)
						{
							// An event near its end stops the scan of all types, and the end badge
							// then hides the new badge.
							_isEndEvent = true;
							break;
						}
					}
				
					if(_isEndEvent)
						break;
				}
			
				_objectEnd.SetActive(_isEndEvent);
				
				if(_isEndEvent)
				{
					_objectNew.SetActive(false);
				}
				else
				{
					_objectNew.SetActive(_isNewEvent);
				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	private bool isFreeScoutCount()
	{
		// Without a free badge object, the event scan always runs.
		if(_objectFree == null)
		{
			return false;
		}
		
		if(UserDataManager.DailyData.GetFreeScoutCount() > 0)
		{
			_objectFree.SetActive(true);
			_objectNew.SetActive(false);
			_objectEnd.SetActive(false);
			return true;
		}
		else
		{
			_objectFree.SetActive(false);
			return false;
		}
	}
}
