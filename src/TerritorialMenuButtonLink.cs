/*
 * Shows the territorial entry button on the PVP menu and decides, each time it is enabled, whether
 * a caution button should explain why the territory cannot be entered yet. Clicking it either
 * opens a newbie window, when the duel deck is empty, or fades out and swaps the PVP menu for the
 * territorial window. The newbie window is created once, parented under this button, and told to
 * send its OnMoveDuel request back here, which then routes through the UI move controller. A
 * weekly boost icon is shown when this week's boost list holds an entry of boosting type 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class TerritorialMenuButtonLink : MonoBehaviour 
{
	public GameObject _objectPVPMenu;
	public GameObject _objectTerritorialWindow;

	public GameObject _objectCautionButton;

	public GameObject _objectUiMoveController;

	public GameObject _objectBoostIcon;

	/// <summary>
	/// Campaign stage number that must be cleared before the territory opens, read once in Awake
	/// and reused by every OnEnable.
	/// </summary>
	int _limitStage = 0;

	/// <summary>
	/// Created on first need by CreateNewbieWindow and then reused; OnDisable only hides it.
	/// </summary>
	GameObject _objectNewbieWindow = null;

	/********************************************************/

	void Awake()
	{
		_limitStage = TerritorialData.GetOpenCampaignStageNum();
	}

	void OnEnable()
	{
		// Hidden first so the button only shows when one of the branches below turns it on.
		_objectCautionButton.SetActive(false);
		int _seasonNum = 0; //고정으로 0번째 시즌만! 

		int _modeIndex = 0;

		if(TerritorialManager.OpenTerritory == false)
		{
			_objectCautionButton.SetActive(true);
			_objectCautionButton.SendMessage("SetText",LocalTextData.GetLocalText(5023));
		}
		else if(UserCampaignManager.GetStageNumber(_seasonNum, _modeIndex) <= _limitStage)
		{
			// Reached when the user's stage number in season 0 is at or below _limitStage, so the
			// message names the stage still to clear.
			CampaignModeBattleBasic _campaignModeBattleBasic = CampaignModeData.Data(_seasonNum).GetCampaignBattleBasicByNumber(_limitStage);

			if(_campaignModeBattleBasic != null)
			{
				int _chapterIndex = _campaignModeBattleBasic._chapterIndex;
				
				int _stageNum =  CampaignModeData.Data(_seasonNum).GetChapterStageNumberByNumber(_limitStage);
				
				
				// int.MaxValue is the value this lookup returns as a special case; that case shows
				// a fixed text and returns early, so SetWeekBoostIcon is skipped and the boost
				// icon keeps whatever state it had.
				if(_stageNum == int.MaxValue)
				{
					_objectCautionButton.SetActive(true);
					_objectCautionButton.SendMessage("SetText", LocalTextData.GetLocalText(1466));
					return;
				}
				else
				{
					StringBuilder _strMsg = new StringBuilder();
					
					_strMsg.Append(LocalTextData.GetLocalText(1467)); //@-$까지 클리어하셔야 합니다.
					// The localized template holds "$" for the season name and "@" for the stage
					// label, filled in that order.
					_strMsg = _strMsg.Replace("$", CampaignModeData.Data(_seasonNum).GetSeasonLocalText());

					string _strBattleTypeTitle = string.Empty;
						
					if(_modeIndex == 0)
					{
						_strBattleTypeTitle = string.Format ("[{0}]",LocalTextData.GetLocalText(1191));
					}
					else
					{
						_strBattleTypeTitle = string.Format ("[{0}]",LocalTextData.GetLocalText(1192));
					}

					// The label reads "title chapter-stage"; for example chapter 3, stage 5 in
					// mode 0 gives the first title in brackets followed by " 3-5".
					_strMsg = _strMsg.Replace("@", string.Format ("{2} {0}-{1}",_chapterIndex, _stageNum,_strBattleTypeTitle) );

					_objectCautionButton.SetActive(true);
					_objectCautionButton.SendMessage("SetText", _strMsg.ToString());
				}
			}
			else
			{
				// With no battle data for _limitStage, chapter and stage are derived assuming 10
				// stages per chapter: 25 gives 25/10=2 and 25%10=5, so chapter 3, stage 5; 30
				// gives 3 and 0, so the stage becomes 10 and the chapter stays 3.
				int _chapterIndex = _limitStage / 10;
				int _stageNum = _limitStage % 10;

				if(_stageNum != 0)
				{
					_chapterIndex = _chapterIndex + 1;
				}
				else
				{
					_stageNum = 10;
				}
				
				StringBuilder _strMsg = new StringBuilder();
				_strMsg.Append(LocalTextData.GetLocalText(1467)); //@-$까지 클리어하셔야 합니다.
				_strMsg = _strMsg.Replace("$", CampaignModeData.Data(_seasonNum).GetSeasonLocalText());

				string _strBattleTypeTitle = string.Empty;
				
				if(_modeIndex == 0)
				{
					_strBattleTypeTitle = string.Format ("[{0}]",LocalTextData.GetLocalText(1191));
				}
				else
				{
					_strBattleTypeTitle = string.Format ("[{0}]",LocalTextData.GetLocalText(1192));
				}
				
				_strMsg = _strMsg.Replace("@", string.Format ("{2} {0}-{1}",_chapterIndex, _stageNum,_strBattleTypeTitle) );
				
				_objectCautionButton.SendMessage("SetText", _strMsg.ToString());
			}
		}
		
		SetWeekBoostIcon();
	}
	
	void OnDisable()
	{
		// Hides the newbie window so it is not left open the next time this button becomes active.
		CloseNewbieWindow();
	}

	/*********Link함수********************************************/	

	public void OnClick()
	{
		//[코드리뷰 참고] 배틀덱 비었을 경우에 배틀덱 편성으로 넘어가도록 하기
		if (CharDeckManager.IsDuelDeckEmpty())
		{
			OpenNewbieWindow();
		}
		else
		{
			// The territorial window is only switched in after the fade completes, through the
			// OnClickProcess callback.
			BlackScene.instance.SetFadeIn(OnClickProcess);
		}
	}
	
	void OnClickProcess()
	{
		_objectPVPMenu.SetActive(false);
		_objectTerritorialWindow.SetActive(true);
	}

	/********* 누뉴비 관련********************************************/
	void OpenNewbieWindow()
	{
		// Built lazily on the first click that needs it; later clicks just reactivate the same
		// instance.
		if(_objectNewbieWindow == null)
		{
			CreateNewbieWindow();
		}
		
		_objectNewbieWindow.SetActive(true);
		// Passes this button as the trigger so the window's move-duel button can send OnMoveDuel
		// back here.
		_objectNewbieWindow.SendMessage("SetEventTrigger",gameObject);		
	}
	
	void CreateNewbieWindow()
	{
		// The prefab is loaded from Resources, then parented under this button with unit scale so
		// it lays out inside this UI.
		_objectNewbieWindow = Instantiate(Resources.Load("Prefabs/TerritorialGUI/TerritorialNewbieWindow", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		
		Transform _transform = _objectNewbieWindow.transform;
		_transform.parent = transform;
		_transform.localScale = Vector3.one;
	}

	void CloseNewbieWindow()
	{
		if(_objectNewbieWindow != null && _objectNewbieWindow.activeSelf == true)
		{
			_objectNewbieWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Called by the newbie window; without territorial basic data it does nothing, otherwise it
	/// asks the move controller to open that data's window type with the PVP menu object as an
	/// argument.
	/// </summary>
	void OnMoveDuel()
	{
		TerritorialBasicList _basic = TerritorialData.GetBasicList();
		
		if(_basic == null)
		{
			return;
		}
		
		_objectUiMoveController.SendMessage ("SelectTarget", new UIMoveControllerBasic(_basic._windowType,0,0,_objectPVPMenu,string.Empty));
	}

	void SetWeekBoostIcon()
	{
		// Boost entries for the current week; a null list leaves the icon as it was.
		List<WeekBoostDataBasic> _refList = WeekBoostData.GetWeekBoostDataBasicListByHappenDay(WeekBoostData.CrrentWeek);

		if(_refList != null)
		{
			_objectBoostIcon.SetActive(_refList.Find(r => r._boostingType == 1) != null); 
		}
	}
}
