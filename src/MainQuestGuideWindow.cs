/*
 * Shows one main-quest entry for a campaign season in a Unity UI window: the quest's NPC, its
 * description, up to three reward icons, and either a shortcut button or a claim-reward button
 * depending on mission state. Control enters through SetMissionInvenBasic, which is private and so
 * is reached by SendMessage. It fills the panel through SetMissionDataBasic, applies the season
 * visuals, and slides the panel in with a coroutine. Claiming a reward sends a server request,
 * then shows each collected goods entry as a viewer card, one per dismissal, until the list is
 * empty and the reward is marked received. Closing runs through OnClose, which first dismisses an
 * open card, otherwise notifies an optional trigger object by message name and deactivates the
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainQuestGuideWindow : MonoBehaviour
{
	public GameObject _objectUIMoveController;

	public GameObject _objectBanner;
	public GameObject _objectGridList;
	public GameObject _objectContain;
	public GameObject _objectNpc;
	public GameObject _objectMoveParent;

	public UILabel _labelTitleNpcName;
	public UILabel _labelNpcDescription;
	public UILabel _labelQuestText;

	public GameObject _objectCompleteStemp;
	public GameObject _objectShortcutButton;
	public GameObject _objectGetRewardButton;
	public GameObject _objectFocurs;

	public UILabel _labelShortCut;
	public UILabel _labelSequence;
	public Transform _transRewardParent;

	/// <summary>
	/// Horizontal spacing between reward icons, also used to offset their parent; see the end of
	/// SetMissionDataBasic.
	/// </summary>
	public float _rewardIconDistance = 90.0f;

	/// <summary>
	/// Minimum real time, in seconds, a reward card stays up before OnClickCloseResult accepts a
	/// click; compared against _currentSec.
	/// </summary>
	private float _delayTime = 0.5f;
	
	public Vector3 _defaultWindowPos;
	public Vector3 _defaultNpcPos;
	public Vector3 _targetWindowPos;
	public Vector3 _targetNpcPos;

	/// <summary>
	/// Duration of the slide in StartEnableEnvent. A value of zero or less makes the first frame
	/// end the loop and snap straight to the targets.
	/// </summary>
	public float _moveSec;

	/// <summary>
	/// Message name sent to _objectEventTrigger when the window closes; cleared after use so it
	/// fires at most once.
	/// </summary>
	string _closeFunc = string.Empty;

	public GameObject _objectCardParent;
	public Transform _transformCardParent;
	/// <summary>
	/// Goods queued for display after a reward claim, shown front first by ShowResultGoods and
	/// cleared at the start of each new claim.
	/// </summary>
	List<RandomGoodsBasic> _goodsList = new List<RandomGoodsBasic>();

	/// <summary>
	/// Three reward icon slots, filled lazily by CreateIcon; every loop over them assumes exactly
	/// three.
	/// </summary>
	GameObject[] _objectRewardList = new GameObject[3] 
	{ 
		null, null, null
	};

	/// <summary>
	/// Indices into _stringItemViewerName and _objectViewer. Only indices that have a non-empty
	/// name there can produce a viewer prefab.
	/// </summary>
	private const int _VIEWER_CHARACTER = 1;
	private const int _VIEWER_EQUIPMENT = 2;
	private const int _VIEWER_RANDOM_BOX = 5;
	private const int _VIEWER_RESOURCES = 6;
	private const int _VIEWER_CURRENCY = 7;
	private const int _VIEWER_COSTUME = 16;
	private const int _VIEWER_SOUL_ITEM = 19;
	private const int _VIEWER_MAX = 21;

	string[] _stringItemViewerName = new string[_VIEWER_MAX]
	{
		string.Empty,
		"CharacterViewer",
		"EquipmentViewer",
		string.Empty,
		string.Empty,
		"RandomBoxViewer",
		"ResourcesViewer",
		"CurrencyViewer",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"CostumeViewer",
		string.Empty,
		string.Empty,
		"SoulItemViewer",
		string.Empty,
	};
	
	/// <summary>
	/// Viewer instances cached per index by GetViewer and reused across cards.
	/// </summary>
	GameObject[] _objectViewer = new GameObject[_VIEWER_MAX];

	private MissionInvenBasic _missionInvenBasic;
	private Transform _transNpc;
	private Transform _transMoveParent;
	private GameObject _rewardCardEffect;
	private GameObject _objectEventTrigger;
	private bool _isStempAnim;
	/// <summary>
	/// Real seconds the current reward card has been up; accumulated by StartResultDelay and reset
	/// to zero by OnClickCloseResult.
	/// </summary>
	private float _currentSec;

	public GameObject _objectSeasonTitle;
	public GameObject _objectSeasonButton;
	public GameObject _objectSeasonBackgroundLeft;
	public GameObject _objectSeasonBackgroundRight;

	/// <summary>
	/// Season index applied by SetSeason; it is read by the grid list message, the banner lookup
	/// and MainQuestHelper.ActiveQuest.
	/// </summary>
	private int _currentSeasonType;

	public float _seasonChangefadeSec = 0.5f;

	void Awake()
	{
		// Builds the reward card effect once, under the card parent at zero offset and unit scale,
		// and keeps it hidden until CreateViewer shows it. The NPC and move-parent transforms are
		// cached here for the slide coroutine, so both objects must be assigned before Awake.
		_rewardCardEffect = GameObject.Instantiate(Resources.Load("Prefabs/Effect/QuestReward_eff", typeof(GameObject)) as GameObject,
		                                           Vector3.zero, Quaternion.identity) as GameObject;
		Transform _transformEffect = _rewardCardEffect.transform;
		_transformEffect.parent = _transformCardParent;
		_transformEffect.localPosition = Vector3.zero;
		_transformEffect.localScale = Vector3.one;
		_rewardCardEffect.SetActive(false);
		_transNpc = _objectNpc.transform;
		_transMoveParent = _objectMoveParent.transform;
	}
	
	void OnEnable()
	{
		// Each enable puts the panel and NPC back at their default positions, so the slide in
		// StartEnableEnvent always starts from the same place.
		_objectCardParent.SetActive(false);
		_rewardCardEffect.SetActive(false);

		_transMoveParent.localPosition = _defaultWindowPos;
		_transNpc.localPosition = _defaultNpcPos;
	}
	
	void OnDisable()
	{
		// If IsNotChangeLevel returns true, child objects keep their state. Otherwise the card,
		// effect, content, list and NPC are hidden until SetMissionInvenBasic turns them back on.
		if (true == LoadingManager.IsNotChangeLevel())
		{
			return;
		}		

		_objectCardParent.SetActive(false);
		_rewardCardEffect.SetActive(false);
		_objectContain.SetActive(false);
		_objectGridList.SetActive(false);
		_objectNpc.SetActive(false);
	}
	
	void SetEventTrigger(GameObject _obj)
	{
		_objectEventTrigger = _obj;
	}
	
	void SetCloseFuction(string _fuc)
	{
		_closeFunc = _fuc;
	}
	
	void SetStempAnim(bool _is)
	{
		_isStempAnim = _is;
	}

	/// <summary>
	/// After a 0.15 s wait, eases the NPC and panel x positions from default to target on a sine
	/// curve, which starts fast and slows near the end. With _moveSec 0.4 at _time 0.2, the rate is
	/// sin(π/4) ≈ 0.707, so x going from -800 to 0 lands near -234. Only x moves during the loop; y
	/// and z keep their current values until the final snap.
	/// </summary>
	IEnumerator StartEnableEnvent()
	{
		float _time = 0.0f;
		float _npcX = 0.0f;
		float _moveX = 0.0f;

		yield return new WaitForSeconds(0.15f);

		while (true)
		{
			_time += Time.deltaTime;
			if (_time > _moveSec)
			{
				break;
			}

			float _rate = Mathf.Sin((_time / _moveSec) * (Mathf.PI / 2.0f));
			
			_npcX = _defaultNpcPos.x + ((_targetNpcPos.x - _defaultNpcPos.x) * _rate);
			_moveX = _defaultWindowPos.x + ((_targetWindowPos.x - _defaultWindowPos.x) * _rate);			

			_transNpc.localPosition = new Vector3(_npcX, _transNpc.localPosition.y, _transNpc.localPosition.z);
			_transMoveParent.localPosition = new Vector3(_moveX, _transMoveParent.localPosition.y, _transMoveParent.localPosition.z);

			yield return null;
		}

		// Snaps to the exact target vectors, including y and z, because the last frame of the loop
		// stops short of rate 1.
		_transNpc.localPosition = _targetNpcPos;
		_transMoveParent.localPosition = _targetWindowPos;

		GameUtil.ReverseZPosByTranform(_transNpc);
		GameUtil.ReverseZPosByTranform(_transMoveParent);
	}
	
	/// <summary>
	/// Creates only the missing slots, so repeated calls reuse the existing icons. New icons are
	/// parented under _transRewardParent, have their button enabled, and start hidden.
	/// </summary>
	void CreateIcon()
	{
		Transform _t = null;

		for (int i = 0; i < 3; ++i)
		{
			if (null != _objectRewardList[i])
			{
				continue;
			}
			
			_objectRewardList[i] = GameObject.Instantiate(Resources.Load("Prefabs/MainQuestGuideWindow/QuestRewardItem", typeof(GameObject)) as GameObject,
			                                              Vector3.zero, Quaternion.identity) as GameObject;
			_t = _objectRewardList[i].transform;
			_t.parent = _transRewardParent;
			_t.localPosition = Vector3.zero;
			_t.localScale = Vector3.one;
			
			_objectRewardList[i].SendMessage("SetButtonEnable", true);
        
			_objectRewardList[i].SetActive(false);
		}
	}	

	void SetQuestBannerObject()
	{
		// The banner shows the next special-reward mission for _currentSeasonType, so SetSeason
		// must run first.
		MissionDataBasic _mainQuestBasic = MissionData.GetNextSpecialRewardMissionDataBasic(_currentSeasonType);
		if (null != _mainQuestBasic)
		{
			_objectBanner.SetActive(true);
			_objectBanner.SendMessage("SetBannerObject", _mainQuestBasic);
		}
		else
		{
			_objectBanner.SetActive(false);
		}
	}
   
	void SetMissionInvenBasic(MissionInvenBasic _basic)
	{
		_objectBanner.SetActive(false);

		// Accepts only missions whose term is 2 or 5. Anything else clears _missionInvenBasic and
		// returns, leaving the banner hidden.
		if (2 != _basic.GetMissionDataBasic()._term && 5 != _basic.GetMissionDataBasic()._term)
		{
			_missionInvenBasic = null;
			GameUtil.Log("MainQuestGuideContain Error Not Match _termType");
			return;
		}
        
		_missionInvenBasic = _basic;

		// The panel is filled before SetSeason runs, so the steps below that message the grid list
		// and banner already see the new season.
		SetMissionDataBasic(_missionInvenBasic.GetMissionDataBasic());		
		SetSeason(CampaignModeData.GetCampaignSeasonTypeByMissionCode(_basic.GetMissionInvenCode()));
		
		// Stops an earlier slide before starting a new one, so two coroutines never move the same
		// transforms.
		StopAllCoroutines();

		BlackScene.instance.SetFadeOut(null, 0.15f);

		StartCoroutine("StartEnableEnvent");

		_objectGridList.SetActive(true);
		_objectGridList.SendMessage("SetCampaignModeSeasonType", _currentSeasonType);
		_objectGridList.SendMessage("SetMissionInvenBasic", _missionInvenBasic);

		SetQuestBannerObject();
		
		// Sends the tracking event only for mission inventory code 1 and a non-zero state.
		if (_missionInvenBasic.GetMissionInvenCode() == 1 && _missionInvenBasic.GetMissionInvenState() != 0)
		{
			AppsflyerTrackingManager.OnTrackEvent("af_100_main_quest_access");
		}
	}

	/// <summary>
	/// Fills the panel for one quest. _dataBasic can differ from the inventory's own mission, and
	/// the two codes are compared to decide what to show. Requires _missionInvenBasic to be set
	/// already, which SetMissionInvenBasic does before calling.
	/// </summary>
	void SetMissionDataBasic(MissionDataBasic _dataBasic)
	{
		if (null == _missionInvenBasic)
		{
			GameUtil.Log("_missionInvenBasic is nul SetMissionDataBasic");
			return;
		}
		
		_objectContain.SetActive(true);
		_objectMoveParent.SetActive(true);
		
		CreateIcon();
		
		int i = 0;
		int _countPlus = -1;
		int _rewardCount = _dataBasic.GetRewardCount();
		
		// Hides all icons and every state-dependent element first, so each branch below only turns
		// on what it needs.
		for (i = 0; i < 3; ++i)
		{
			_objectRewardList[i].SetActive(false);
		}
       
		_objectFocurs.SetActive(false);
		_objectCompleteStemp.SetActive(false);
		_objectShortcutButton.SetActive(false);
		_objectGetRewardButton.SetActive(false);
		
		_labelSequence.text = CampaignModeData.GetMissionCodeByMainQuestIndexOffset(_dataBasic._code).ToString();

		_objectNpc.SetActive(true);
		_objectNpc.SendMessage("SetNpc", _dataBasic._npcFileName);
		_labelTitleNpcName.text = _dataBasic._npcName;

		// If the inventory's current code is higher, the shown quest is an earlier one: it gets
		// the end text and the complete stamp. If lower, it is a later quest and gets the start
		// text only.
		if (_missionInvenBasic.GetMissionDataBasic()._code != _dataBasic._code)
		{
			if (_missionInvenBasic.GetMissionDataBasic()._code > _dataBasic._code)
			{
				_labelNpcDescription.text = _dataBasic._endDescription;
				_labelQuestText.text = _dataBasic._name;
				_objectCompleteStemp.SetActive(true);
			}
			else
			{
				_labelNpcDescription.text = _dataBasic._startDescription;
				_labelQuestText.text = _dataBasic._name;
			}
		}
		else if (_missionInvenBasic.GetMissionInvenState() == MissionInvenState.MIS_GOING)
		{
			_labelNpcDescription.text = _dataBasic._startDescription;
			_labelQuestText.text = _dataBasic._name;
			_objectShortcutButton.SetActive(true);
			
			// A reachable target gets label text 1248 plus the focus highlight. An unreachable one
			// gets text 10026, and the button then just closes the window (see
			// OnClickShortcutButton).
			if(true == IsMoveable())
			{
				_labelShortCut.text = LocalTextData.GetLocalText(1248);
				_objectFocurs.SetActive(true);
			}
			else
			{
				_labelShortCut.text = LocalTextData.GetLocalText(10026);
			}
		}
		else if (_missionInvenBasic.GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
		{
			_objectCompleteStemp.SetActive(true);
			
			// Plays the stamp animation once per SetStempAnim(true), then resets the flag so a
			// later refresh shows the stamp without animating.
			if (_isStempAnim)
			{
				_objectCompleteStemp.GetComponent<Animation>().Play();
				_isStempAnim = false;
			}
			
			_labelNpcDescription.text = _dataBasic._endDescription;
			_labelQuestText.text = _dataBasic._name;
			_objectGetRewardButton.SetActive(true);
			_objectFocurs.SetActive(true);
		}
		else
		{
			_labelNpcDescription.text = _dataBasic._endDescription;
			_labelQuestText.text = _dataBasic._name;
			_objectCompleteStemp.SetActive(true);
		}
		
		// Turns on the first _rewardCount icons, at most three. _countPlus ends as one less than
		// the number shown, for example 2 for three rewards and -1 for none.
		for (i = 0; i < 3; ++i)
		{
			if (i < _rewardCount)
			{
				_objectRewardList[i].SetActive(true);
				_objectRewardList[i].SendMessage("SetMissionRewardItme", _dataBasic.GetRewardProperties(i));
				_countPlus++;
			}
		}
		
		Transform _t = null;
		
		// Active icons are always the leading slots, so each sits at distance × index: 0, 90, 180
		// with the default spacing.
		for (int j = 0; j < 3; ++j)
		{
			if (!_objectRewardList[j].activeSelf)
			{
				continue;
			}
			
			_t = _objectRewardList[j].transform;
			_t.localPosition = new Vector3(_rewardIconDistance * j, 0f, 0f);
		}
		
		// Shifts the icon row left by 0.4 × spacing per extra icon. With three icons and spacing
		// 90, the parent lands at x = -72. With one icon it stays at 0, and with none it moves to
		// +36.
		_transRewardParent.localPosition = new Vector3(-_rewardIconDistance * 0.4f * _countPlus, 0f, 0f);
	}

	public void OnClickShortcutButton()
	{
		if (true == IsMoveable())
		{
			MissionDataBasic mainQuestInvenBasic = _missionInvenBasic.GetMissionDataBasic();
			// Packs the mission's window type, sub-index and tutorial index, together with this
			// object and the method name OnClose, into a UIMoveControllerBasic for the move
			// controller.
			_objectUIMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(mainQuestInvenBasic._windowType, mainQuestInvenBasic._windowSubIndex, mainQuestInvenBasic._tutorialIndex, gameObject, "OnClose" ));
		}
		else
		{
			gameObject.SendMessage("OnClose");
		}
	}
	
    public void OnClickGetRewardButton()
    {
		// Refuses a claim when the inventory index is 0 or the entry is waiting on an insert.
		if (0 == _missionInvenBasic.GetMissionInvenIndex() || true == _missionInvenBasic.IsInsertWaitBasic())
		{
			GameUtil.Log("OnClickGetRewardButton None Index");
			return;
		}

		// Hides the claim button and focus before the request, so the same reward cannot be
		// requested twice from this panel.
		_objectGetRewardButton.SetActive(false);
		_objectFocurs.SetActive(false);
		
		// Starts with an empty list so only goods added through AddResultGoods for this claim are
		// shown.
		_goodsList.Clear();
		
		WebServerModule.instance.Request(new MissionRewardRequest(_missionInvenBasic.GetMissionInvenIndex(), gameObject, OnCompleteGetReward));
    }

    void AddResultGoods(RandomGoodsBasic _basic)
	{
		_goodsList.Add(_basic);
	}
    
    void OnCompleteGetReward()
    {
        ShowResultGoods();
    }
    
    /// <summary>
    /// Shows the front goods entry, removes it, and restarts the delay timer. Expects _goodsList to
    /// hold at least one entry; later entries are shown by OnClickCloseResult.
    /// </summary>
    void ShowResultGoods()
    {
        _objectCardParent.SetActive(true);
        _rewardCardEffect.SetActive(false);
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._rewardGet);
        
        CreateViewer(_goodsList[0]);

        _goodsList.Remove(_goodsList[0]);

        StopCoroutine("StartResultDelay");
        StartCoroutine("StartResultDelay");
    }

    /// <summary>
    /// Uses realtimeSinceStartup, so the delay keeps running even when Time.timeScale is 0. Adds
    /// the time between frames to _currentSec until it passes _delayTime.
    /// </summary>
    IEnumerator StartResultDelay()
    {
        float _realTime = Time.realtimeSinceStartup;

        while (true)
        {
            _currentSec += Time.realtimeSinceStartup - _realTime;
            _realTime = Time.realtimeSinceStartup;

            if (_currentSec > _delayTime)
            {
                break;
            }

            yield return null;
        }
    }
    
    public void OnClickCloseResult()
    {
        // Ignores clicks until the card has been up for _delayTime. With the default of 0.5, a
        // click at 0.3 s does nothing.
        if (_currentSec < _delayTime)
        {
            return;
        }

        _currentSec = 0.0f;

        if (0 < _goodsList.Count)
        {
            ShowResultGoods();
        }
        else
        {
            // With the queue empty, the reward is marked received, the helper is told to refresh
            // the quest for the current season, and the card closes.
            _missionInvenBasic.ReceiveReward();

            if (null != MainQuestHelper.instance)
            {
                MainQuestHelper.instance.ActiveQuest(_currentSeasonType);
            }

            _objectCardParent.SetActive(false);
        }
    }

    public void OnClickClose()
    {
		// Both this entry and OnClose skip closing when IsNotChangeLevel returns true. OnClose can
		// also be reached directly by the SendMessage in OnClickShortcutButton.
		if (true == LoadingManager.IsNotChangeLevel())
		{
			return;
		}

        OnClose();
    }

    void OnClose()
    {
        if (true == LoadingManager.IsNotChangeLevel())
			return;

		// While a reward card is visible, close acts as dismissing that card, going through the
		// same delay check.
		if (_objectCardParent.activeInHierarchy)
        {
            OnClickCloseResult();
        }
        else
        {
            // Notifies the trigger only if it is still active and a message name was set. Both are
            // cleared afterwards, so a later close sends nothing unless they are set again.
            if (null != _objectEventTrigger && false == string.IsNullOrEmpty(_closeFunc) && true == _objectEventTrigger.activeInHierarchy)
            {
				_objectEventTrigger.SendMessage(_closeFunc);
            }
			
			_objectEventTrigger = null;
			_closeFunc = string.Empty;

            gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Decides whether the mission's target window can be opened now. It returns false only when a
    /// progress check below fails. Types not listed, and the listed ones that only break, fall
    /// through to true.
    /// </summary>
    bool IsMoveable()
	{	
		UIMoveTargetWindowsType type = (UIMoveTargetWindowsType)_missionInvenBasic.GetMissionDataBasic()._windowType;

		switch (type)
		{
			case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY:
			case UIMoveTargetWindowsType.UTWT_DICTIONARY:
			case UIMoveTargetWindowsType.UTWT_RANKING:
			case UIMoveTargetWindowsType.UTWT_TUTORIAL:
			case UIMoveTargetWindowsType.UTWT_ATTENDANCE:
			case UIMoveTargetWindowsType.UTWT_LOBBY:
			{
				return true;
			}

			case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_LOBBY:
			{
				break;
			}

			case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE:
			{
				// _windowSubIndex packs chapter × 10 + stage. For example, 23 gives chapter 2 and
				// stage 3, and the check fails when GetStageNumber(0, 3) is below 2.
				int chapterNumber = _missionInvenBasic.GetMissionDataBasic()._windowSubIndex / 10;
				int stageNum = _missionInvenBasic.GetMissionDataBasic()._windowSubIndex % 10;
		
				if (UserCampaignManager.GetStageNumber(0, stageNum) < chapterNumber)
				{
					return false;
				}

				break;
			}
				
			
			case UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE:
			{
				int chapterNumber = _missionInvenBasic.GetMissionDataBasic()._windowSubIndex / 10;
				int stageNum = _missionInvenBasic.GetMissionDataBasic()._windowSubIndex % 10;

				// Season index 1 is fixed here. First the season's stage limit must be passed,
				// then the same chapter and stage check as season 1 runs against season 1.
				int _seaonType = 1;
			
				if (UserCampaignManager.GetStageNumber(CampaignModeData.Data(_seaonType).GetCheckSeasonType(), 0) <= CampaignModeData.Data(_seaonType).GetStageLimit())
				{
					return false;
				}
				
				if (UserCampaignManager.GetStageNumber(_seaonType, stageNum) < chapterNumber)
				{
					return false;
				}

				break;
			}
			
			case UIMoveTargetWindowsType.UTWT_ARENA:
			{
				// Arena needs progress above the arena stage limit and a tournament state other
				// than ATOS_OPEN_WEEK. UTWT_ARENA_TOURNAMENT below requires the opposite state.
				if (UserCampaignManager.GetStageNumber(0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
				{
					return false;
				}
				
				if (ArenaTournamentManager.GetOpenState() == ArenaTournamentOpenState.ATOS_OPEN_WEEK)
				{
					return false;
				}						
			}
			
			break;
			case UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			
			case UIMoveTargetWindowsType.UTWT_MAILWINDOW:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_FRIEND:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_MISSION:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SHOP_CHAR:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SHOP_NORMAL:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_GUILD:
			{
				if (UserCampaignManager.GetStageNumber(0) <= UIBanData.GetUiBanBaicList()._guildCreateLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			
			case UIMoveTargetWindowsType.UTWT_TERRITORY:
			{
				if (UserCampaignManager.GetStageNumber(0) <= TerritorialData.GetOpenCampaignStageNum())
				{
					return false;
				}
			}
			break;

			case UIMoveTargetWindowsType.UTWT_ESCORT:
			{
				if (UserCampaignManager.GetStageNumber(0) <= EscortBattleInfoData.Info._escortPlayLimitCampaignStage)
				{
					return false;
				}
			}
			break;
			
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY:
			{
				if (UserCampaignManager.GetStageNumber(0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_RUNE))
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_LOBBY:
			{
				if (UserCampaignManager.GetStageNumber(0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_GROWTH))
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_LOBBY:
			{
				if (UserCampaignManager.GetStageNumber(0) <= SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT))
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_BATTLE:
			{
				// The battle variants look up the specific battle by type and _windowSubIndex and
				// compare progress against that battle's own campaign stage limit.
				SpecialModeBattleBasic _basic = SpecialModeData.GetBattleBasicByTypeAndIndex( SpecialModeType.SMT_RUNE
				                                                                           , _missionInvenBasic.GetMissionDataBasic()._windowSubIndex );

				if (UserCampaignManager.GetStageNumber(0) <= _basic._campaignStageLimit)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_GROWTH_BATTLE:
			{
				SpecialModeBattleBasic _basic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_GROWTH
				                                                                             , _missionInvenBasic.GetMissionDataBasic()._windowSubIndex);
			
				if (UserCampaignManager.GetStageNumber(0) <= _basic._campaignStageLimit)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_EVENT_BATTLE:
			{
				SpecialModeBattleBasic _basic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_EVENT
				                                                                             , _missionInvenBasic.GetMissionDataBasic()._windowSubIndex);
			
				if (UserCampaignManager.GetStageNumber(0) <= _basic._campaignStageLimit)
				{
					return false;
				}
			}
			break;
			case UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT:
			{
				if (UserCampaignManager.GetStageNumber(0) <= ArenaBattleInfoData.Info.GetArenaLimitCampaignStage())
				{
					return false;
				}
				
				if (ArenaTournamentManager.GetOpenState() != ArenaTournamentOpenState.ATOS_OPEN_WEEK)
				{
					return false;
				}						
			}
			
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Hides every cached viewer so only one card shows at a time, turns the effect on, then shows
	/// the viewer that matches the goods type. A failed data lookup logs and returns with only the
	/// effect visible. Types not listed show no viewer.
	/// </summary>
	void CreateViewer(RandomGoodsBasic _basic)
	{
		for (int i = 0; i < _VIEWER_MAX; ++i)
		{
			if (_objectViewer[i] == null)
			{
				continue;
			}
			else
			{
				_objectViewer[i].SetActive(false);
			}
		}
		
		GameObject _obj = null;

		_rewardCardEffect.SetActive(true);

		// The stored type is narrowed to a byte before being cast to ElementType.
		switch((ElementType)(byte)_basic._type)
		{	
			case ElementType.ET_RANDOM_BOX :
			{
				RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
				
				if (null == _randomBoxBasic)
				{
					GameUtil.Log("_randomBoxBasic null :" + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_RANDOM_BOX);
				_obj.SetActive(true);
				_obj.SendMessage("SetRandomBoxBasic", _randomBoxBasic);
			
				break;
			}

			case ElementType.ET_RESOURCES :
			{
				ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
				
				if (null == _resourcesBasic)
				{
					GameUtil.Log("_resourcesBasic null :" + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_RESOURCES);
				_obj.SetActive(true);
				_obj.SendMessage("SetResourcesBasic", _resourcesBasic);
				_obj.SendMessage("SetItemCount", _basic._count);
				break;
			}
			
			case ElementType.ET_CHAR :
			{
				CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._code);
				
				if (null == _charBasic)
				{
					GameUtil.Log("_charBasic null :" + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_CHARACTER);
				_obj.SetActive(true);
				// Sends viewer type 5 through GameUtil.ParseInt before handing over the character
				// data.
				_obj.SendMessage("SetViewerType", GameUtil.ParseInt(5));
				_obj.SendMessage("SetOtherCharBasic", _charBasic);
				break;
			}
			
			case ElementType.ET_EQUIP :
			{
				EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_basic._code);
				
				if (null == _equipmentBasic)
				{
					GameUtil.Log("_equipmentBasic null :" + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_EQUIPMENT);
				_obj.SetActive(true);
				_obj.SendMessage("SetEquipmentBasic", _equipmentBasic);
				break;
			}
			case ElementType.ET_COSTUME :
			{
				CostumeBasic _costume = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);
				
				if (null == _costume)
				{
					GameUtil.Log("_costumeBasic null : " + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_COSTUME);
				_obj.SetActive(true);
				_obj.SendMessage("SetCharaterImage", _costume);
				break;
			}
			case ElementType.ET_SOUL_ITEM :
			{
				SoulItemExtendsData _basicData = new SoulItemExtendsData(_basic._code);
				
				if (null == _basicData.GetBasic())
				{
					GameUtil.Log("_soulItemBasic null : " + _basic._code);
					return;
				}
				
				_obj = GetViewer(_VIEWER_SOUL_ITEM);
				_obj.SetActive(true);
				_obj.SendMessage("SetSoulItemExtendData", _basicData);
				break;
			}


			// Every currency-like type shares the currency viewer, which receives the raw type and
			// count.
			case ElementType.ET_DUELSWORD :
			case ElementType.ET_GOLD :
			case ElementType.ET_JEWELRY :
			case ElementType.ET_ESCORTSTONE :
			case ElementType.ET_ENERGY :
			case ElementType.ET_MOVEMENT :
			case ElementType.ET_MEDAL :
			case ElementType.ET_HONORPOINT :
			case ElementType.ET_ARENASWORD :
			case ElementType.ET_EXP :
			case ElementType.ET_NEWSTAR_DUELSWORD :
			case ElementType.ET_MONSTER_HORN :
			{
				_obj = GetViewer(_VIEWER_CURRENCY);
				_obj.SetActive(true);
				_obj.SendMessage("SetCurrencyData", new CurrencyIconData(_basic._type, _basic._count));
				break;
			}
			
		}
	}

    /// <summary>
    /// Creates a viewer the first time its index is requested, from the prefab name table under the
    /// card parent at y = -20, and caches it. Scale is reset to one on every call. Returns null
    /// when GameUtil.InterfacePrefabs() returns null.
    /// </summary>
    GameObject GetViewer(int _type)
	{
		if (_objectViewer[_type] == null)
		{
			if (null == GameUtil.InterfacePrefabs())
			{
				return null;
			}
			
			if (string.Empty != _stringItemViewerName[_type])
			{
				_objectViewer[_type] = GameUtil.GetPrefabs("Prefabs/ViewerGUI/" + _stringItemViewerName[_type], _transformCardParent);
				_objectViewer[_type].transform.localPosition = new Vector3(0f, -20f, 0f);
			}
		}
        
        _objectViewer[_type].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        
		return _objectViewer[_type];
	}

	/// <summary>
	/// Returns without changing anything when the season has no chapter list, so _currentSeasonType
	/// keeps its old value. Season 0 sends button state 1; any other season sends 0.
	/// </summary>
	void SetSeason(int _seasonType)
	{
		CampaignModeSeasonData _campaignModeSeasonData = CampaignModeData.Data(_seasonType);
		CampaignModeChapterBasicList _chapterList = _campaignModeSeasonData.GetCampaignSeasonModeData();
		
		if (null == _chapterList)
		{
			return;
		}
		
		_currentSeasonType = _seasonType;
		
		int _changeState = _currentSeasonType == 0 ? 1 : 0;

		_objectSeasonButton.SendMessage("SetButton", _changeState);
		// The season text and title text are joined with no separator. Both background halves use
		// the same sprite path.
		_objectSeasonTitle.SendMessage("SetText", string.Format("{0}{1}", _chapterList.GetSeasonText(), _chapterList.GetSeasonTitleText()));
		
		_objectSeasonBackgroundLeft.SendMessage("ChangeSpriteByPath", _chapterList._mainQuestBackgroundPath);
		_objectSeasonBackgroundRight.SendMessage("ChangeSpriteByPath", _chapterList._mainQuestBackgroundPath);
	}

    /// <summary>
    /// The fade starts before the lookup, so it runs even when no quest is found. When the season
    /// has no current main quest, the last one is used instead, and the method returns silently if
    /// neither exists.
    /// </summary>
    void SetChangeSeason(int _seasonType)
    {
        BlackScene.instance.SetFadeOut(null, _seasonChangefadeSec);

        MissionInvenBasic _basic = MissionManager.GetCurrentMainQuestInvenBasic(_seasonType);

        if (null == _basic)
        {
            _basic = MissionManager.GetLastMainQuestInvenBasic((CampaignModeSeasonType)_seasonType);

            if (null == _basic)
            {
                return;
            }
        }

        SetMissionInvenBasic(_basic);
    }
	
}
