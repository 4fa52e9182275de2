/*
 * Displays one battle entry row: the stage name, an enemy character icon, a reward box icon, and
 * either battle buttons or a caution explaining why the entry cannot be played. Awake builds the
 * two icon children once. The list then sends SetSpecialModeBattleBasic, which stores the entry
 * and refreshes the icons, followed by SetButtonAndSpecialModeWindowData, which reads that stored
 * entry, so that order is required. Battle button clicks send the stored entry to the object given
 * in SetEventTrigger.
 */
using System.Text;
using UnityEngine;

public class SpecialModeListItem : MonoBehaviour 
{
	public UILabel		_labelDifficulty 			= null;
	public UILabel		_labelLimit					= null;

	public GameObject  	_objectCaution				= null;
	public GameObject  	_objectImpossibility		= null;

	public GameObject  	_objectBattleButton			= null;
	public GameObject  	_objectBackgroundBattleButton	= null;

	public Vector3 	   	_enemyIconPos				= new Vector3(-190.0f, 0.0f, 0.0f);
	public Vector3		_enemyIconScale				= new Vector3(0.7f, 0.7f, 1.0f);

	public Vector3	   	_rewardIconPos				= new Vector3(100.0f, 0.0f, 0.0f);
	public Vector3		_rewardIconScale			= new Vector3(0.7f, 0.7f, 1.0f);

	private GameObject 	_objectEnemyIcon			= null;

	private GameObject	_objectRewardIcon			= null;

	private GameObject  _objectEventTrigger			= null;

	private SpecialModeBattleBasic _specialModeBattleBasic = null;

	private GameObject	_objectCharSimpleWindow		= null;

	// Use this for initialization
	
	void Awake()
	{		
		// Both icons are created once per row and only rebound on each SetSpecialModeBattleBasic,
		// since the list recycles rows.
		_objectEnemyIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform t = _objectEnemyIcon.transform;
		t.parent = transform;
		t.localPosition = _enemyIconPos;
		t.localScale = _enemyIconScale;
		_objectEnemyIcon.SetActive(true);
		_objectEnemyIcon.SendMessage("OnColliderEnabled", false);
		
		_objectRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		t = _objectRewardIcon.transform;
		t.parent = transform;
		t.localPosition = _rewardIconPos;
		t.localScale = _rewardIconScale;
		_objectRewardIcon.SetActive(true);
	}
	
	void SetEventTrigger(GameObject _object) 
	{
		_objectEventTrigger = _object;
	}

	void SetSpecialModeBattleBasic(SpecialModeBattleBasic _basic)
	{		
		// Rows are reused, so every status object is hidden before the new entry is applied.
		_objectCaution.SetActive(false);
		_objectImpossibility.SetActive(false);		
		_objectBattleButton.SetActive(false);
		_objectBackgroundBattleButton.SetActive(false);

		_specialModeBattleBasic = _basic;
	
		//난이도 임시 이름 
		_labelDifficulty.text = _specialModeBattleBasic._stageName;

		CharBasic enemyCharBasic = CharInfoData.GetCharBasicByCode(_specialModeBattleBasic._enemyCode);

		// With no character data for the enemy code, the enemy icon is hidden and the method
		// returns before the reward icon is refreshed.
		if(enemyCharBasic == null)
		{
			GameUtil.LogWarning("SetSpecialModeBattleBasic Not EnemyCode : " + _specialModeBattleBasic._enemyCode);
			_objectEnemyIcon.SetActive(false);			
			return;
		}
		else
		{			
			_objectEnemyIcon.SetActive(true);
			_objectEnemyIcon.SendMessage("SetCharPath", enemyCharBasic.GetCharDesignBasic(0)._uiIconImageName);		
			_objectEnemyIcon.SendMessage("SetStar", enemyCharBasic);
			_objectEnemyIcon.SendMessage("DisableLevel");
			_objectEnemyIcon.SendMessage("SetCharType", enemyCharBasic._type);
		}

		//보상 아이템
		RandomBoxBasic basic = RandomBoxData.GetRandomBoxBasic(_specialModeBattleBasic._winRandomBoxCode); 
		
		_objectRewardIcon.SetActive(true);		
		// Makes this row the reward icon's event trigger.
		_objectRewardIcon.SendMessage("SetEventTrigger", gameObject);
		_objectRewardIcon.SendMessage("SetRandomBoxBasic", basic);
	}

	void SetButtonAndSpecialModeWindowData()
	{		
		// _objectCaution is not reset here. It depends on SetSpecialModeBattleBasic having hidden
		// it just before.
		_objectImpossibility.SetActive(false);
		_objectBattleButton.SetActive(false);
		_objectBackgroundBattleButton.SetActive(false);

		int userType = 0;
		int userPartyType = 0;

		// The entry unlocks only when the player's campaign stage number is strictly greater than
		// the entry's limit, so an equal number still takes the locked branch. userType and
		// userPartyType are fixed at 0 for this lookup.
		if(_specialModeBattleBasic._campaignStageLimit < UserCampaignManager.GetStageNumber(userType, userPartyType))
		{
			switch(SpecialModeManager.GetCurrentModeType())
			{
			case SpecialModeType.SMT_RUNE :
				{					
					if(SpecialModeManager.IsRuneStagePossibillty(_specialModeBattleBasic) == true)
					{
						_objectBattleButton.SetActive(true);			
						_objectBackgroundBattleButton.SetActive(true);
					}
					else
					{
						_objectImpossibility.SetActive(true);								
					}
				
					_labelLimit.gameObject.SetActive(false);
				}
				break;
			case SpecialModeType.SMT_EVENT :
				{						
					_objectBattleButton.SetActive(true);			
					_objectBackgroundBattleButton.SetActive(true);
					_labelLimit.gameObject.SetActive(false);
				}
				break;
			case SpecialModeType.SMT_GROWTH :
				{					
					_labelLimit.gameObject.SetActive(false);
					SetLimitText();
					
					//자기 요일이 아닐때 버튼 활성 취소
					if(SpecialModeManager.GetCurrentTabIndex() != GlobalDateManager.GetTodayWeek() && EventDateManager.isEventGrowthDungeon() == false)
					{
						_objectCaution.SetActive(true);	
						_objectCaution.SendMessage("SetText", LocalTextData.GetLocalText(1361));			
						return;
					}
					else
					{
						_objectBattleButton.SetActive(true);			
						_objectBackgroundBattleButton.SetActive(true);
					}
				}
				break;
			}



		}
		else
		{						
			_labelLimit.gameObject.SetActive(false);
			// The locked caution takes text 1467 and fills $ with the season text and @ with a
			// bracketed party label plus chapter-stage.
			CampaignModeBattleBasic basic = CampaignModeData.Data(userType).GetCampaignBattleBasicByNumber(_specialModeBattleBasic._campaignStageLimit);
			
			if(basic != null)
			{
				int chapter = basic._chapterIndex;
				int stage = CampaignModeData.Data(userType).GetChapterStageNumberByNumber(_specialModeBattleBasic._campaignStageLimit);
				
				StringBuilder sb = new StringBuilder();			
				sb.Append(LocalTextData.GetLocalText(1467));				
				sb = sb.Replace("$", CampaignModeData.Data(userType).GetSeasonLocalText());				
				
				string type = string.Empty;
				if(userPartyType == 0)
					type = "[" + LocalTextData.GetLocalText(1191) + "]";
				else
					type = "[" + LocalTextData.GetLocalText(1192) + "]";
				
				sb = sb.Replace("@",  type +" " +chapter + "-" + stage);		
				
				_objectCaution.SetActive(true);
				_objectCaution.SendMessage("SetText", sb.ToString());
			}
			else
			{
				// Without campaign data for the limit number, chapter and stage are derived from
				// the number itself. A limit of 23 gives chapter 2, stage 3, bumped to 3-3. A
				// limit of 20 gives stage 0, shown as 2-10.
				int chapter = _specialModeBattleBasic._campaignStageLimit / 10;
				int stage = _specialModeBattleBasic._campaignStageLimit % 10;
				
				if(stage != 0)
				{
					chapter++;
				}
				else
				{
					stage = 10;
				}
							
				
				StringBuilder sb = new StringBuilder();			
				sb.Append(LocalTextData.GetLocalText(1467));				
				sb = sb.Replace("$", CampaignModeData.Data(userType).GetSeasonLocalText());								
				
				string type = string.Empty;
				if(userPartyType == 0)
					type = "[" + LocalTextData.GetLocalText(1191) + "]";
				else
					type = "[" + LocalTextData.GetLocalText(1192) + "]";
				
				sb = sb.Replace("@",  type + " " + chapter + "-" + stage);	
				
				_objectCaution.SetActive(true);
				_objectCaution.SendMessage("SetText", sb.ToString());
			}
		}
		
	}

	void GetFindObject()
	{
		// The window is looked up only while nothing is cached and FindObjectManager has an
		// instance, and the result is kept after that.
		if(_objectCharSimpleWindow == null && FindObjectManager.instance != null)
		{			
			_objectCharSimpleWindow = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
		}
	}
	
	void OnSelectTrigger(uint _iconIndex)
	{				   	
		if(FindObjectManager.instance != null)
		{										
			// Opens a reward viewer for the entry's win random box code.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(ViewerType.VT_STORAGE_INVEN_REWARD_ITEM, _specialModeBattleBasic._winRandomBoxCode, 1, 0, 0, null, null, "OnCompleteClose", false));		
		}		
	}

	/// <summary>
	/// In the list shown, the trigger is SpecialModeItemList, which relays the entry to its owner
	/// window as SpecialModeBattleReady.
	/// </summary>
	public void OnClickBattle()
	{
		_objectEventTrigger.SendMessage("OnBattleReady", _specialModeBattleBasic);
	}
	
	public void OnClickBattleRepeatSetting()
	{
		_objectEventTrigger.SendMessage("BattleRepeatSetting", _specialModeBattleBasic);		
	}
	
	/// <summary>
	/// Builds the usable character type restriction. Each nonzero type code c adds local text 29 +
	/// c - 1, so code 3 uses text 31. The collected names replace #, and the character selection
	/// limit replaces @.
	/// </summary>
	void SetLimitText()
	{
		string text = LocalTextData.GetLocalText(2679);
				
		string typeString = string.Empty;
		
		int localStartIndex = 29;
		
		for(int i = 0, count = _specialModeBattleBasic._usableCharTypeCodeList.Count ; i < count ; ++i)
		{			
			if(_specialModeBattleBasic._usableCharTypeCodeList[i] != 0)
			{
				int GetTypeIndex = _specialModeBattleBasic._usableCharTypeCodeList[i] - 1;				
				typeString += LocalTextData.GetLocalText(localStartIndex + GetTypeIndex) + " ";
			}
		}
		
		_labelLimit.gameObject.SetActive(true);
		_labelLimit.text = text.Replace("#", typeString).Replace("@", _specialModeBattleBasic._charSelectLimit.ToString());	
	}
}
