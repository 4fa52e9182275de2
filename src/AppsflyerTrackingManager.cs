/*
 * Reports game events to AppsFlyer. Purchases are sent directly with their item, revenue and
 * currency. Typed tracking events are matched against a table of TrackEventInfo lists; the table
 * is built on first use and cleared by ReGameInit, and only a matching entry is sent, under its
 * configured name. Both OnTrackEvent overloads then call
 * PlatformManager.OnRequestPPServerApiByToken, whether or not an event was sent.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AppsflyerTrackingManager
{
	private static Dictionary<TrackingEventType, List<TrackEventInfo>>			_trackEventInfoTable = null;
	
	public static void ReGameInit()
	{
		// Clearing the table makes the next OnTrackEvent rebuild it from TrackEventInfoData.
		_trackEventInfoTable = null;
	}
	
	public static void OnInAppPurchase(BillingDataBasic _basic)
	{
		if (_basic == null)
			return;
		
		Dictionary<string, string> _extraEventValues = new Dictionary<string, string>();
		_extraEventValues.Add(AFInAppEvents.CONTENT_ID, _basic.GetStoreItemCode().ToString());
		_extraEventValues.Add(AFInAppEvents.CONTENT_TYPE, _basic.GetStoreCode());
		_extraEventValues.Add(AFInAppEvents.QUANTITY, "1");
		_extraEventValues.Add(AFInAppEvents.REVENUE, _basic.GetTrimeRevenue());
		_extraEventValues.Add(AFInAppEvents.CURRENCY, _basic.GetStringCurrency());
		AppsFlyer.trackRichEvent(AFInAppEvents.PURCHASE, _extraEventValues);
		
		GameUtil.Log("AF - InAppPurchase : TrimeRevenue : " + _basic.GetTrimeRevenue() + "/ Currency : " + _basic.GetStringCurrency());
	}
	
	public static void OnTrackEvent(TrackingEventType _type, float _eventValue1, float _eventValue2 = 0f)
	{
		if (_trackEventInfoTable == null)
			Init();
		
		if (_trackEventInfoTable != null)
		{
			TrackEventInfo _info = CheckTrackEventInfo(_type, _eventValue1, _eventValue2);
			if (_info != null)
			{
				Dictionary<string, string> _extraEventValues = new Dictionary<string, string>();
				// The first event value is sent under a parameter key equal to the event name.
				_extraEventValues.Add(_info._trackEventNameString, _eventValue1.ToString());
				AppsFlyer.trackRichEvent(_info._trackEventNameString, _extraEventValues);
				GameUtil.Log("Dev Log Appsflyer Test - EventName : " + _info._trackEventNameString + " EventType : " + _type);
			}
		}

		PlatformManager.OnRequestPPServerApiByToken();
	}

	public static void OnTrackEvent(string _afEventName)
	{
		Dictionary<string, string> _extraEventValues = new Dictionary<string, string>();
		_extraEventValues.Add(_afEventName, "1");
		AppsFlyer.trackRichEvent(_afEventName, _extraEventValues);
		
		GameUtil.Log("OnTrackEvent : " + _afEventName);
		PlatformManager.OnRequestPPServerApiByToken();
	}
	
	private static void Init()
	{
		_trackEventInfoTable = new Dictionary<TrackingEventType, List<TrackEventInfo>>();
		
		// Adds one list for each type from TT_CAMPAIGN_CLEAR up to the type with integer value 10.
		// Types with value 11 or more get no entry, so CheckTrackEventInfo logs them as unmatched.
		for (TrackingEventType _type = TrackingEventType.TT_CAMPAIGN_CLEAR; (int)_type < 11; _type++)
			_trackEventInfoTable.Add(_type, TrackEventInfoData.GetTrackEventInfoByType(_type));
	}

	/// <summary>
	/// Returns the first configured entry that the event meets, or null after logging. Most cases
	/// round both the value and the entry's _magicValue to whole numbers and require them to be
	/// equal; for example, 4.6 rounds to 5 and matches an entry of 5.
	/// </summary>
	private static TrackEventInfo CheckTrackEventInfo(TrackingEventType _type, float _eventValue1, float _eventValue2)
	{
		List<TrackEventInfo> _infos;
		if (_trackEventInfoTable.TryGetValue(_type, out _infos))
		{
			switch (_type)
			{
			case TrackingEventType.TT_CAMPAIGN_CLEAR:
			{
				int _stageNumber = Mathf.RoundToInt(_eventValue1);
				for (int i = 0; i < _infos.Count; i ++)
				{
					int _targetStageNumber = Mathf.RoundToInt(_infos[i]._magicValue);
					if(_stageNumber == _targetStageNumber)
						return _infos[i];
				}
			}
				break;
			case TrackingEventType.TT_CAMPAIGN_ENTER:
			case TrackingEventType.TT_CAMPAIGN_START:
			{
				// Enter and start events can only match while UserCampaignManager reports a stage
				// number of 1 or less.
				if(UserCampaignManager.GetStageNumber() <= 1)
				{
					int _stageNumber = Mathf.RoundToInt(_eventValue1);
					for (int i = 0; i < _infos.Count; i ++)
					{
						int _targetStageNumber = Mathf.RoundToInt(_infos[i]._magicValue);
						if(_stageNumber == _targetStageNumber)
							return _infos[i];
					}
				}
			}
				break;
			case TrackingEventType.TT_VISIT_CONTINUE:
			{
				int _visitCount = Mathf.RoundToInt(_eventValue1);
				for (int i = 0; i < _infos.Count; i ++)
				{
					int _targetVisitCount = Mathf.RoundToInt(_infos[i]._magicValue);
					if(_visitCount == _targetVisitCount)
						return _infos[i];
				}
			}
				break;
			case TrackingEventType.TT_FIRST_PAYMENT:
			{
				if (_infos != null && _infos.Count > 0)
				{
					// Matches only when the first value is exactly zero and the second is
					// positive; the first configured entry is returned.
					if (_eventValue1 == 0.0f && _eventValue2 > 0.0f)
						return _infos[0];
				}
			}
				break;
			case TrackingEventType.TT_CUMULATIVE_PAYMENT:
			{
				for (int i = 0; i < _infos.Count; i ++)
				{
					// Matches a threshold that lies above the first value and at or below the
					// first value plus the second. For example, values 90 and 20 cross 100 (90 <
					// 100 ≤ 110) but not 80.
					if (_eventValue1 < _infos[i]._magicValue)
					{
						if (_eventValue1 + _eventValue2 >= _infos[i]._magicValue)
							return _infos[i];
					}
				}
			}
				break;
			case TrackingEventType.TT_PROLOG_STEP:
			{
				int _stepNumber = Mathf.RoundToInt(_eventValue1);
				for (int i = 0; i < _infos.Count; i ++)
				{
					int _targetStepNumber = Mathf.RoundToInt(_infos[i]._magicValue);
					if(_stepNumber == _targetStepNumber)
						return _infos[i];
				}
			}
				break;
			case TrackingEventType.TT_ADD_CHAR_INVEN_COUNT:
			{
				int _countNumber = Mathf.RoundToInt(_eventValue1);
				for (int i = 0; i < _infos.Count; i ++)
				{
					int _targetCountNumber = Mathf.RoundToInt(_infos[i]._magicValue);
					if(_countNumber == _targetCountNumber)
						return _infos[i];
				}
			}
				break;
			case TrackingEventType.TT_CHAR_INVEN_FOURSTAR:
			case TrackingEventType.TT_CHAR_INVEN_FIVESTAR:
			{
				int _countNumber = Mathf.RoundToInt(_eventValue1);
				for (int i = 0; i < _infos.Count; i ++)
				{
					int _targetCountNumber = Mathf.RoundToInt(_infos[i]._magicValue);
					if(_countNumber == _targetCountNumber)
						return _infos[i];
				}
			}
				break;
			}
		}
		else
		{
			GameUtil.Log("Not Match TrackingEventType : " + _type);
			// A type that is missing from the table skips the switch and returns null here.
			return null;
		}

		GameUtil.Log("Not Match TrackingEvent");
		return null;
	}
}
