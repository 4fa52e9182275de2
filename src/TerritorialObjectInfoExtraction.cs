/*
 * Panel for an extraction in progress: SetInfo stores the entry, shows experience, loot and boost
 * info, then starts two per-second countdowns, one for the remaining extraction time and one for
 * the immediate-return cooldown. When the extraction countdown runs out, the expansion view is
 * asked to refresh this object. The immediate-complete button opens a yes/no box when return is
 * allowed, and OnMsgOk then sends the server request whose callback notifies the expansion. Pause
 * stops every coroutine; resume restarts them from freshly read times.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class TerritorialObjectInfoExtraction : MonoBehaviour 
{
	public GameObject _objectExpansion;

	public GameObject _objectTimeInfo;
	public GameObject _objectLootingInfo;
	public GameObject _objectExpInfo;

	public GameObject _objectIngText;

	public GameObject _objectReturnButton;
	public GameObject _objectReturnCoolTimeText;

	public GameObject _objectBoostIcon;

	TerritoryInvenBasic _territoryInvenBasic;

	/*******************Event Button Func*******************/

	/// <summary>
	/// 이벤트 버튼 : 즉시완료
	/// </summary>

	public void OnClickImmediatelyComplete()
	{
		if (_territoryInvenBasic == null)
		{
			return;
		}

		// Uses the Unity object bool conversion, so a destroyed manager also counts as missing.
		if((bool) FindObjectManager.instance)
		{
			if(_territoryInvenBasic.CheckImmediatelyReturn())
			{
				int _rate = TerritorialData.GetImmediatelyReturnRate();
				// This object is passed to the yes/no box, and OnMsgOk below sends the request
				// when it is confirmed.
				FindObjectManager.instance.SetMessageBox(  
				                           new MessageBoxData
				                           (
						LocalTextData.GetLocalText(2617).Replace("@", _rate.ToString()),
						gameObject,
						MsgBoxType.MSG_YESNO,
						0f,
						2170,
						1693
				                           ));
			}
			else
			{
				FindObjectManager.instance.SetMessageBox(  
				                                     new MessageBoxData
				                                     (
						LocalTextData.GetLocalText(2637),
						null,
						MsgBoxType.MSG_SHADOW_OK,
						0f,
						MsgCommandType.MCT_NONE,
						string.Empty,
						string.Empty,
						"GUI1*textbar_char1"
				                                     ));
			}
		}
	}

	/// <summary>
	/// 즉시완료 응답 완료
	/// </summary>

	void OnReturnRewardComplete()
	{
		_objectExpansion.SendMessage("OnReturnRewardComplete", _territoryInvenBasic);
	}

 	void OnMsgOk()
	{
		WebServerModule.instance.Request(
			new TerritoryImmediatelyReturnRequest
			(
				_territoryInvenBasic, _objectExpansion, OnReturnRewardComplete
				));
	}

	void OnMsgX()
	{
	}

	/// <summary>
	/// 이벤트 버튼 : 방어 재배치
	/// </summary>

	public void OnClickDefenceAllocate()
	{
		if(_territoryInvenBasic == null)
			return;
		
		_objectExpansion.SendMessage("OnDefenceReLocation", _territoryInvenBasic);
	}
	/***********************************************/
	void SetInfo(TerritoryInvenBasic _invenBasic)
	{
		if(_invenBasic == null)
		{
			return;
		}

		_territoryInvenBasic = _invenBasic;

		_objectIngText.SetActive(true);

		SetExpInfo();
		SetLootingInfo();

		SetBoostIcon();
		SetReturnButton();

		// Stopped before starting so only one extraction countdown runs when SetInfo is called
		// again.
		StopCoroutine("ProcessExtractionTime");
		StartCoroutine("ProcessExtractionTime");
	}

	void SetExpInfo()
	{
		int _rewardExp = TerritorialData.GetRewardExpSampling(_territoryInvenBasic.GetObjectBasic(), _territoryInvenBasic.GetCompleteSeconds());

		_objectExpInfo.SendMessage("SetText", LocalTextData.GetLocalText(2615).Replace("@", _rewardExp.ToString()));
	}

	void SetLootingInfo()
	{
		_objectLootingInfo.SendMessage("SetText", 
		                               LocalTextData.GetLocalText(2618).Replace("@" ,_territoryInvenBasic.GetLootCount().ToString()));
	}

	void SetBoostIcon()
	{
		_objectBoostIcon.SetActive(false);

		if(_territoryInvenBasic == null)
		{
			return;
		}

		if(_territoryInvenBasic.GetBoostFlag())
		{
			_objectBoostIcon.SetActive(true);
		}
	}

	void SetReturnButton()
	{
		bool _possibleReturnButton = _territoryInvenBasic.CheckImmediatelyReturn();

		// The cooldown text is visible only while immediate return is not yet allowed.
		_objectReturnCoolTimeText.SetActive(!_possibleReturnButton);

		if(!_possibleReturnButton)
		{
			StopCoroutine("ProcessReturnButtonCoolTime");
			StartCoroutine("ProcessReturnButtonCoolTime");
		}
		else
		{
			_objectReturnButton.SendMessage("Sort");
			_objectReturnButton.SendMessage("SetWidgetColor", true);
		}
    }

	void OnDisable()
	{
		// Stops both countdowns so none keeps sending to hidden widgets.
		StopAllCoroutines();
		_objectIngText.SetActive(false);
		_objectBoostIcon.SetActive(false);
	}

	IEnumerator ProcessExtractionTime()
	{
		// The start time is split once and then counted down locally: 3725 seconds gives 1 hour, 2
		// minutes and 5 seconds.
		int _completeSeconds = _territoryInvenBasic.GetCompleteSeconds();

		int _remainHour = Mathf.RoundToInt( _completeSeconds / 3600 );
		int _remainMin = Mathf.RoundToInt( (_completeSeconds / 60) % 60 );
		int _remainSec = Mathf.RoundToInt( _completeSeconds  % 60 );

		StringBuilder _sb = new StringBuilder();

		while(true)
		{
			// The builder is cleared and reused for each tick's text.
			_sb.Length = 0;

			if(_remainHour > 0)
			{
				_sb.Append(_remainHour).Append(LocalTextData.GetLocalText(10)).Append(_remainMin).Append(LocalTextData.GetLocalText(9)).Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}
			else if(_remainMin > 0)
			{
				//TC_EXTRACTION_MIN
				_sb.Append(_remainMin).Append(LocalTextData.GetLocalText(9)).Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}
			else if(_remainSec > 0)
			{
				//TC_EXTRACTION_SECOND
				_sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}

			// Experience is re-sampled every tick because it depends on the remaining seconds.
			SetExpInfo();

			_sb.Append(" ").Append(LocalTextData.GetLocalText(333));

			_objectTimeInfo.SendMessage("SetText", _sb.ToString());


			yield return new WaitForSeconds(1.0f);

			_remainSec --;

			// Borrowing mirrors a clock: from 1:00:00 one tick gives seconds -1, then 59 with
			// minutes -1, then 59 with hour 0, so 0:59:59.
			if(_remainSec < 0)
			{
				_remainSec += 60;
				_remainMin--;

				if(_remainMin < 0)
				{
					_remainMin += 60;
					_remainHour--;

					if(_remainHour < 0)
					{
						// Ends one tick after 0:00:00 is shown, when the hour would go below zero.
						break;
					}
				}
			}


		}

		// Lets the expansion rebuild the info, which now sees the extraction as complete.
		_objectExpansion.SendMessage("RefreshObjectInfo", _territoryInvenBasic);
	}

	IEnumerator ProcessReturnButtonCoolTime()
	{
		int _possibleTime = TerritorialData.GetImmediatelyReturnPossibleTime();
		// Cooldown is the allowed wait minus the time already elapsed: with 600 allowed, 3600
		// total and 3300 remaining, 300 have passed, so 300 seconds are left.
		int _coolTime = _possibleTime - (_territoryInvenBasic.GetObjectBasic()._successSeconds - _territoryInvenBasic.GetCompleteSeconds());

		int _remainHour = GameUtil.GetRemainHour(_coolTime);
		int _remainMin = GameUtil.GetRemainMin(_coolTime);
		int _remainSec = GameUtil.GetRemainSec(_coolTime);

		StringBuilder _sb = new StringBuilder();

		// The button is shown in its disabled colour for the whole countdown.
		_objectReturnButton.SendMessage("SetWidgetColor", false);

		while(true)
		{
			_sb.Length = 0;
			
			if(_remainHour > 0)
			{
				_sb.Append(_remainHour).Append(LocalTextData.GetLocalText(10)).Append(_remainMin).Append(LocalTextData.GetLocalText(9)).Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}
			else if(_remainMin > 0)
			{
				//TC_EXTRACTION_MIN
				_sb.Append(_remainMin).Append(LocalTextData.GetLocalText(9)).Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}
			else if(_remainSec > 0)
			{
				//TC_EXTRACTION_SECOND
				_sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
			}

			_objectReturnCoolTimeText.SendMessage("SetText", _sb.ToString());
			_objectReturnButton.SendMessage("Sort");


			yield return new WaitForSeconds(1.0f);
			
			_remainSec --;
			
			if(_remainSec < 0)
			{
				_remainSec += 60;
				_remainMin--;
				
				if(_remainMin < 0)
				{
					_remainMin += 60;
					_remainHour--;
					
					if(_remainHour < 0)
					{
						break;
					}
				}
			}
		}

		// When the cooldown ends the text hides and the button gets its enabled colour back.
		_objectReturnCoolTimeText.SetActive(false);
		_objectReturnButton.SendMessage("Sort");
	
		_objectReturnButton.SendMessage("SetWidgetColor", true);
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			StopAllCoroutines();
		}
		else
		{
			// Restarts from newly read remaining times, so time spent paused is accounted for.
			StartCoroutine("ProcessExtractionTime");
			SetReturnButton();
		}	
	}
}
