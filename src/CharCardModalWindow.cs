/*
 * Drives the character card detail window. It owns a detail viewer instantiated once in Awake and
 * holds the shown character in _charAbilltyData. It fans that data out by SendMessage to the
 * viewer, the ability panel and the voice player. A card is loaded through SetCharAbilltyGridInfo,
 * which also rebuilds the button row in EnableButton. Prev/next browsing swaps cards through
 * ChangeCharAbilltyGridInfo using the sorted inventory position, and OnMoveScreenIn refreshes the
 * card from inventory when sub-screens such as growth, equipment or soul item windows hand control
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharCardModalWindow : MonoBehaviour 
{
	public GameObject _objectTutorialButton;
	public GameObject _objectAbilltyHelpWindow;
	public GameObject _objectWindow;
	public GameObject _objectAbilltyPanel;
	public GameObject _objectCharAbillty;
	public GameObject _objectLeaderButton;
	public GameObject _objectInvenSelectButtonParent;
	public GameObject _objectInvenSelectPrev;
	public GameObject _objectInvenSelectNext;
	public UILabel _labelInvenCount;
	public GameObject _objectGetInfoButton;

	public GameObject _objectIllustrationButton;
	public GameObject _objectIllustrationIssueIcon;

	public GameObject _objectCharGetPlaceWindow;
	public GameObject _objectEquipmentWindow;
	public GameObject _objectSoulItemWindow;
	public GameObject _objectGrowWindow;
	public GameObject _objectEquipUpgradeWindow;
	public GameObject _objectEquipSmeltingWindow;
	public GameObject _objectViewerCardWindow;
	public GameObject _objectSkillPreviewWindow;
	public GameObject _objectAbilltySimultorWindow;
	public GameObject _objectIllustrationWindow;
	public Transform _viewerParent;
	public GameObject _objectMsgBox;
	public GameObject _objectScrollBottomAnim;
	public CharNotAwakenMessage AwakenMessageBox;
	public GameObject _objectVoicePlay;

	/// <summary>
	/// Created in Awake from a Resources prefab and kept for the window's lifetime; hidden on
	/// disable and shown again by SetCharAbilltyGridInfo.
	/// </summary>
	private GameObject _objectCharacterDetailViewer;
	/// <summary>
	/// Character currently shown, with its viewer type; set by SetCharAbilltyGridInfo and
	/// ChangeCharAbilltyGridInfo. Most click handlers dereference it directly, so they rely on a
	/// card having been loaded first.
	/// </summary>
	private CharCardModalViewerInfo _charAbilltyData;
	private Transform _transCharacterViewer;
	/// <summary>
	/// Object registered through SetEventTrigger; OnClose notifies it and then clears it.
	/// </summary>
	private GameObject _objectEventTrigger;
	/// <summary>
	/// Found by name on first use in OnClickPostsButton and cached afterwards.
	/// </summary>
	private GameObject _objectPostsWindow;
	public string _stringUnLock = "inventoryicon_12";
	public string _stringLock = "inventoryicon_5";
	public float _eventSecFade = 0.2f;
	public float _eventSecMove = 0.2f;
	public float _eventMoveDistance = 10.0f;

	void Awake()
	{
		// Loads and instantiates the detail viewer prefab once per window and attaches
		// FadeEffectRecursive to the instance.
		_objectCharacterDetailViewer = Object.Instantiate(Resources.Load("Prefabs/ViewerGUI/CharacterDetailViewer", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_objectCharacterDetailViewer.AddComponent<FadeEffectRecursive>();

		_transCharacterViewer = _objectCharacterDetailViewer.transform;

		// Setting transform.parent keeps the world position, so local position and scale are reset
		// afterwards to sit the viewer at the parent's origin at unit scale.
		_transCharacterViewer.parent = _viewerParent;
		_transCharacterViewer.localPosition = Vector3.zero;
		_transCharacterViewer.localScale = Vector3.one;

		// Starts hidden until a character is loaded.
		_objectCharacterDetailViewer.SetActive(false);
	}

	/// <summary>
	/// Forwards the screen-out notice only to the upgrade and smelting windows that are assigned
	/// and active in the hierarchy; the others are skipped.
	/// </summary>
	void OnMoveScreenOut()
	{
		if(_objectEquipUpgradeWindow != null && _objectEquipUpgradeWindow.activeInHierarchy == true)
		{
			_objectEquipUpgradeWindow.SendMessage("MoveScreenOut");
		}

		if(_objectEquipSmeltingWindow != null && _objectEquipSmeltingWindow.activeInHierarchy == true)
		{
			_objectEquipSmeltingWindow.SendMessage("MoveScreenOut");
		}
	}

	/// <summary>
	/// Mirrors OnMoveScreenOut for the same two windows before refreshing the card.
	/// </summary>
	void OnMoveScreenIn()
	{
		if(_objectEquipUpgradeWindow != null && _objectEquipUpgradeWindow.activeInHierarchy == true)
		{
			_objectEquipUpgradeWindow.SendMessage("MoveScreenIn");
		}

		if(_objectEquipSmeltingWindow != null && _objectEquipSmeltingWindow.activeInHierarchy == true)
		{
			_objectEquipSmeltingWindow.SendMessage("MoveScreenIn");
		}

		UpdateCharAbilltyData();	// 진화/각성후 최신화
	}

	/// <summary>
	/// For the inventory-select viewer type, rebuilds the battle data from the live inventory entry
	/// and re-sends it through SetCharAbilltyGridInfo. Index 0 means no entry, and the data is left
	/// as is. The skill is read before SetBattleChar replaces the data, so CheckNewSkill compares
	/// old and new; for other viewer types beforeSkill stays null and no new-skill effect plays.
	/// </summary>
	void UpdateCharAbilltyData()
	{
		if(_charAbilltyData != null)
		{
			SkillBasic beforeSkill = null;
			if(_charAbilltyData._charViewerType == (int)CharViewerType.CVT_INVEN_SELECT){
				uint invenIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
				if(invenIndex != 0){
					CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(invenIndex);
						
					beforeSkill = _charAbilltyData._battleCharData.GetSkill();
					_charAbilltyData._battleCharData.SetBattleChar(GameUtil.ConvertSimpleByCharInven(charInven, 0));
				}
			}

			SetCharAbilltyGridInfo(_charAbilltyData);
			CheckNewSkill(beforeSkill, _charAbilltyData._battleCharData.GetSkill());	// 새로 해방된 스킬 연출 확인
		}
	}

	/// <summary>
	/// Same refresh as UpdateCharAbilltyData without the skill comparison, so no new-skill effect
	/// is triggered.
	/// </summary>
	void UpdateCharSoulItemData()
	{
		if(_charAbilltyData != null)
		{
			if(_charAbilltyData._charViewerType == (int)CharViewerType.CVT_INVEN_SELECT){
				uint invenIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
				if(invenIndex != 0){
					CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(invenIndex);
						
					_charAbilltyData._battleCharData.SetBattleChar(GameUtil.ConvertSimpleByCharInven(charInven, 0));
				}
			}

			SetCharAbilltyGridInfo(_charAbilltyData);
		}
	}

	/// <summary>
	/// Runs only when both skills exist and their codes differ. Walks the old skill's added-buff
	/// list by index, and a slot that was null before but is filled in the new skill counts as
	/// newly unlocked. Example: before [A, null, null], after [A, B, C] gives i = 1 and i = 2, so
	/// OnNewSkill is sent with 2 and then 3 while the ability panel is active.
	/// </summary>
	void CheckNewSkill(SkillBasic _beforeSkill, SkillBasic _afterSkill)
	{
		if(_beforeSkill != null && _afterSkill != null && _beforeSkill._code != _afterSkill._code)
		{
			List<BuffBasic> pBeforBuffList = _beforeSkill.GetAddBuffList();
			List<BuffBasic> pAfterBuffList = _afterSkill.GetAddBuffList();

			for(int i = 0; i < pBeforBuffList.Count; i++)
			{
				if(pBeforBuffList[i] != null)	continue;

				if(pAfterBuffList[i] != null)
				{
					if(_objectCharAbillty.activeInHierarchy == true)
					{
						_objectCharAbillty.SendMessage("OnNewSkill", i + 1);	// 1부터 시작
					}
				}
			}
		}
	}
	 
	/// <summary>
	/// Stores the object that OnClose will notify.
	/// </summary>
	void SetEventTrigger(GameObject _object)	{	_objectEventTrigger = _object;	}
	
	/// <summary>
	/// Awake has run before the first OnEnable, so the viewer transform exists here. Re-enabling
	/// recentres the viewer and, if it is active, sends it SetColor 1.0.
	/// </summary>
	void OnEnable()
	{
		if(_transCharacterViewer)
		{
			_transCharacterViewer.localPosition = Vector3.zero;
		}

		if(_objectCharacterDetailViewer != null && _objectCharacterDetailViewer.activeInHierarchy == true)
		{
			_objectCharacterDetailViewer.SendMessage("SetColor", 1.0f);
		}

		// The bottom scroll animation is shown again and given the ability panel as its auto-close
		// parent.
		if(_objectScrollBottomAnim != null)
		{
			_objectScrollBottomAnim.SetActive(true);
			_objectScrollBottomAnim.SendMessage("SetAutoCloseParent", _objectAbilltyPanel);
		}
	}

	/// <summary>
	/// Undoes OnEnable: hides the tutorial button, stops this component's coroutines and hides the
	/// viewer and scroll animation, so the next card load starts from a hidden viewer.
	/// </summary>
	void OnDisable()
	{
		_objectTutorialButton.SetActive(false);
		StopAllCoroutines();

		if(_objectCharacterDetailViewer != null)
		{
			_objectCharacterDetailViewer.SetActive(false);
		}

		if(_objectScrollBottomAnim != null)
		{
			_objectScrollBottomAnim.SetActive(false);
		}
	}

	/// <summary>
	/// Full card load: stores the card and shows the viewer at color 1.0 at the origin. It then
	/// sends the battle data to the viewer, the viewer type followed by the battle data to the
	/// ability panel, and the design data's prefab name to the voice player. EnableButton runs last
	/// because it reads the newly stored data.
	/// </summary>
	void SetCharAbilltyGridInfo(CharCardModalViewerInfo _charData)
	{
		if(_charAbilltyData != _charData)
		{
			_charAbilltyData = _charData;
		}

		_objectCharacterDetailViewer.SetActive(true);
		_objectCharacterDetailViewer.SendMessage("SetColor",1.0f);
        _transCharacterViewer.localPosition = Vector3.zero;

        _objectCharacterDetailViewer.SendMessage("SetCharDetailViewer", _charAbilltyData._battleCharData);
        _objectCharAbillty.SetActive(true);
        _objectCharAbillty.SendMessage("SetViewerType", _charAbilltyData._charViewerType);
        _objectCharAbillty.SendMessage("SetBattleCharData", _charAbilltyData._battleCharData);

        _objectVoicePlay.SendMessage("SetVoiceFile", _charAbilltyData._battleCharData.GetCharDesignBasic()._npcPrefeb);

        EnableButton();
	}

	/// <summary>
	/// Lighter swap used when browsing. It replaces the card when the current view is the
	/// inventory-select type or when the character object differs by reference; the object casts
	/// force reference comparison. The ability panel gets SetChangeAction instead of
	/// SetBattleCharData, and the viewer is not re-shown or recoloured. The first check reads the
	/// existing _charAbilltyData, so a card must already be loaded.
	/// </summary>
	void ChangeCharAbilltyGridInfo(CharCardModalViewerInfo _charData)
	{
		if(_charAbilltyData._charViewerType == (int)CharViewerType.CVT_INVEN_SELECT || (object)_charAbilltyData._battleCharData.GetChar() != (object)_charData._battleCharData.GetChar())
		{
			_charAbilltyData = _charData;
			EnableButton();
			
			_objectCharacterDetailViewer.SendMessage("SetCharDetailViewer", _charAbilltyData._battleCharData);
			_objectCharAbillty.SetActive(true);
			_objectCharAbillty.SendMessage("SetViewerType", _charAbilltyData._charViewerType);
			_objectCharAbillty.SendMessage("SetChangeAction", _charAbilltyData._battleCharData);
		}
	}

	/// <summary>
	/// Hides the leader button, get-info button and browse controls first, so a null card leaves
	/// them all hidden. The tutorial group and visible buttons then depend on the viewer type. Only
	/// type 3, which ShowInvenCharByArray also passes, gets the leader and prev/next controls, and
	/// only when the character has an inventory index.
	/// </summary>
	void EnableButton()
	{
        _objectLeaderButton.SetActive(false);
        _objectGetInfoButton.SetActive(false);
        _objectInvenSelectButtonParent.SetActive(false);

		if(_charAbilltyData == null)	return;

		_objectGetInfoButton.SetActive(true);
		SetIllustrationButton();

		if(_charAbilltyData._charViewerType != 3)
		{
			_objectTutorialButton.SetActive(true);
			_objectTutorialButton.SendMessage("SetGroupNumber", GameUtil.ParseInt(52));
        }
        else
        {
            _objectTutorialButton.SetActive(true);
            _objectTutorialButton.SendMessage("SetGroupNumber", GameUtil.ParseInt(50));
            uint pInvenIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
            if (pInvenIndex != 0)
            {
                // Re-sorts the inventory with the user's saved sort settings before reading the
                // position, so position and count match the order prev/next will walk.
                CharInvenManager.CharItemListSortByType(new SortInfoData(UserDataManager.CharInventorySortType, UserDataManager.CharInventorySortDescending, false, 5), null);

                _objectLeaderButton.SetActive(true);

                int pArray = CharInvenManager.GetCharItemSortArrayByIndex(pInvenIndex);
                int pCount = CharInvenManager.GetCharItemSortCount();

                bool pEnable = false;
                _objectInvenSelectButtonParent.SetActive(true);

                // Position 0 disables prev and the last position disables next. Example: position
                // 0 of 5 gives prev off, next on and the label "1/5"; position 4 gives prev on,
                // next off and "5/5".
                if (pArray > 0) pEnable = true;
                _objectInvenSelectPrev.SendMessage("SetButtonEnable", pEnable);

                pEnable = false;
                if (pArray < pCount - 1) pEnable = true;
                _objectInvenSelectNext.SendMessage("SetButtonEnable", pEnable);

                _labelInvenCount.text = string.Format("{0}/{1}", pArray + 1, pCount);
            }
        }
    }

	/// <summary>
	/// Only reached from EnableButton after its null check on the card. The illustration button
	/// follows whether the design data has an illustration prefab, and the issue icon shows when
	/// SubStoryData reports a new sub story for the character's unique code.
	/// </summary>
	void SetIllustrationButton()
	{
		if(_charAbilltyData._battleCharData != null)
		{
			// 초상화 존재여부에 따라 버튼 Enable 갱신
			_objectIllustrationButton.SendMessage("SetButtonEnable", _charAbilltyData._battleCharData.GetCharDesignBasic().IsIllustrationPrefab);
			_objectIllustrationIssueIcon.SetActive(SubStoryData.IsNewSubStory(_charAbilltyData._battleCharData.GetChar().GetUniqueCode()));
		}
		else
		{
			_objectIllustrationButton.SendMessage("SetButtonEnable", false);
			GameUtil.Log("CharCardModalWindow EnableButton - CharBasic is null");
		}
	}

	/// <summary>
	/// Notifies the registered trigger only if it is active but clears the reference either way, so
	/// each registration is notified at most once.
	/// </summary>
	public void OnClose()
	{
		if(_objectEventTrigger != null)
		{
			if(_objectEventTrigger.activeInHierarchy == true)
			{
				_objectEventTrigger.SendMessage("OnCloseViewer");
			}
			_objectEventTrigger = null;
		}
	}

	/// <summary>
	/// The review window is looked up by name once and cached. If it is already open, it is first
	/// told to clear itself, then opened with resource index 0 and the character's unique code.
	/// </summary>
	public void OnClickPostsButton()
	{
		if(_charAbilltyData == null)return;

		int resourceIndex = 0;
		int characterCode = _charAbilltyData._battleCharData.GetChar().GetUniqueCode();

		if(_objectPostsWindow == null && FindObjectManager.instance != null)
		{
			_objectPostsWindow = FindObjectManager.instance.GetObject("ReviewWindow");
		}

		if(_objectPostsWindow.activeSelf == true)_objectPostsWindow.SendMessage("ClearModalObject", _objectPostsWindow);
		_objectPostsWindow.SetActive(true);
		
		_objectPostsWindow.SendMessage("SetReviewWindow", new ReviewPostsListData(resourceIndex, characterCode));
	}

	/// <summary>
	/// Uses the character's _code here, not the unique code used for posts.
	/// </summary>
	public void OnClickGetInfo()
	{
        if (_charAbilltyData == null) return;
        int pCharIndex = _charAbilltyData._battleCharData.GetChar()._code;
        
        _objectCharGetPlaceWindow.SetActive(true);
        _objectCharGetPlaceWindow.SendMessage("SetCharGetPlaceList", pCharIndex);		
	}

	/// <summary>
	/// Returns early when there is no card, no battle data or no ChannelManager. After linking the
	/// character, it sends ClearModalObject to this window's own object.
	/// </summary>
	public void OnClickChatSend()
	{
		if(_charAbilltyData == null)return;
		if(_charAbilltyData._battleCharData == null)return;

		if(ChannelManager.instance == null)return;

		ChannelManager.instance.SetLinkItemByCharacter(_charAbilltyData._battleCharData);
		gameObject.SendMessage("ClearModalObject", gameObject);
	}

	/// <summary>
	/// Requires an inventory index, and characters with negative _growType get a timed message and
	/// stop. Choosing the current leader shows a timed message with the disabled-touch sound.
	/// Otherwise a leader update request is sent with CompleteLeader as its callback.
	/// </summary>
	public void OnClickLeader()
	{
		if(_charAbilltyData == null) return;

		uint charIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
		if(charIndex == 0) return;

		if(_charAbilltyData._battleCharData.GetChar()._growType < 0)
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1524), null, MsgBoxType.MSG_TIMECLOSE, 1.0f));
			return;
		}

		if(charIndex == UserDataManager.UserData.GetLeaderChar())
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1005), null, MsgBoxType.MSG_TIMECLOSE, 1.0f));
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
		}
		else
		{
			WebServerModule.instance.Request(new OwnerLeaderCharUpdate(charIndex, CompleteLeader));
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterSetLeader);
		}
	}

	/// <summary>
	/// Reads the shown card when the response arrives, looks up its inventory entry and shows its
	/// name followed by a localized text in a one-second timed box.
	/// </summary>
	void CompleteLeader()
	{
		CharInvenBasic pChar = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		string pCharName = pChar.GetCharBasic()._name;
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(pCharName + " " + LocalTextData.GetLocalText(1002), null, MsgBoxType.MSG_TIMECLOSE, 1.0f));
	}

	/// <summary>
	/// The four growth handlers open the same grow window and differ only in their checks and the
	/// first GrowthWindowOpenData argument: 0 here, 1 for skill up, 2 for evolution and 3 for
	/// awaken. Level up stops on a null inventory entry or a max-level character.
	/// </summary>
	public void OnLevelUpClick()
	{
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		if(charInven == null)return;

		if(charInven.IsMaxLevel())
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1242), null, MsgBoxType.MSG_BASE));
			return;
		}

		_objectGrowWindow.SetActive(true);
		_objectGrowWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData(0, _charAbilltyData._battleCharData.GetBattleInvenIndex()));
	}

	/// <summary>
	/// Blocked for negative _growType and for a character already at max skill level, each with a
	/// 1.5 second timed message.
	/// </summary>
	public void OnSkillUpClick()
	{
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());

		if(charInven.GetCharBasic()._growType < 0)
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1349), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));
			return;
		}

		if(charInven.IsMaxSkillLevel())
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1348), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));

			return;
		}

		_objectGrowWindow.SetActive(true);
		_objectGrowWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData(1, _charAbilltyData._battleCharData.GetBattleInvenIndex()));
	}

	/// <summary>
	/// Evolution possibility is checked before level, so a character that can never evolve gets
	/// that message even below max level.
	/// </summary>
	public void OnEvolutionClick()
	{
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		if(!charInven.GetCharBasic().IsEvolutionPossible())
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1436), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));

			return;
		}

		if(!charInven.IsMaxLevel())
		{
			string pText = LocalTextData.GetLocalText(62);	// 진화하려면 @에 도달해야 합니다.
			
			pText = pText.Replace("@", LocalTextData.GetLocalText(215));	// 215 : 캐릭터 최대레벨
			
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(pText, null, MsgBoxType.MSG_TIMECLOSE, 1));
			
			return;
		}

		_objectGrowWindow.SetActive(true);
		_objectGrowWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData(2, _charAbilltyData._battleCharData.GetBattleInvenIndex()));
	}

	/// <summary>
	/// Only _growType 2 reaches the grow window. Any other type looks up the related character with
	/// GetFindGrowBasic and 3. When one is found, the not-awaken box is shown; when none is found,
	/// only a log line is written.
	/// </summary>
	public void OnAwakenClick()
	{
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		if(charInven.GetCharBasic()._growType != 2)
		{
			CharBasic RootCharData = CharInfoData.GetFindGrowBasic(charInven.GetCharBasic(), 3);
			if(RootCharData == null)
			{
				GameUtil.Log("OnAwakenClick Error : " + charInven.GetCharBasic()._code);
			}
			else
			{
				AwakenMessageBox.gameObject.SetActive(true);
				AwakenMessageBox.SetDontAwakenMessageBox(charInven);
			}
			return;
		}

		_objectGrowWindow.SetActive(true);
		_objectGrowWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData(3, _charAbilltyData._battleCharData.GetBattleInvenIndex()));
	}

	/// <summary>
	/// Opens the equipment window for the shown inventory entry with kind 2 and no slot; the soul
	/// item button below does the same with kind 19 and then sends SelectWindow.
	/// </summary>
	public void OnClickRuneButton()
	{
		CharInvenBasic pCharInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());

		_objectEquipmentWindow.SetActive(true);
		_objectEquipmentWindow.SendMessage("SetCharEquipmentWindow",
		                                   new ViewerCardInfo(2, 0, 0, pCharInven.GetIndex(), 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
	}

	public void OnClickSoulItemButton()
	{
		CharInvenBasic pCharInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		
		_objectSoulItemWindow.SetActive(true);
		_objectSoulItemWindow.SendMessage("SetCharSoulItemWindow",
		                                   new ViewerCardInfo(19, 0, 0, pCharInven.GetIndex(), 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));		
		_objectSoulItemWindow.SendMessage("SelectWindow");		
	}

	/// <summary>
	/// Ignored for negative _growType. Slots 1 and 2 read the inventory entry, and any other index
	/// leaves code 0. An empty slot opens the equipment window to pick an item. A filled slot opens
	/// the card viewer for that item, which needs FindObjectManager to exist.
	/// </summary>
	void OnSlotClick(int _slotIndex)
	{
		if(_charAbilltyData._battleCharData.GetChar()._growType < 0)
		{
			return;
		}

		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());

		int equipCode = 0;
		if(_slotIndex == 1)			equipCode = charInven.GetSlot1();
		else if(_slotIndex == 2)	equipCode = charInven.GetSlot2();

		if(equipCode == 0)
		{
			_objectEquipmentWindow.SetActive(true);
			_objectEquipmentWindow.SendMessage("SetCharEquipmentWindow",
			                                   new ViewerCardInfo(2, equipCode, _slotIndex, charInven.GetIndex(), 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
		}
		else
		{
			if(FindObjectManager.instance != null)
			{
				_objectViewerCardWindow.SetActive(true);
				_objectViewerCardWindow.SendMessage("SetCardModalViewerInfo", 
				                                    new ViewerCardInfo(2, equipCode, _slotIndex, charInven.GetIndex(), 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
			}
		}
	}

	/// <summary>
	/// Reads slots from the battle data instead of an inventory entry, so it works for cards
	/// without one and passes inventory index 0. Empty slots and codes unknown to EquipmentInfoData
	/// do nothing.
	/// </summary>
	void OnDisplaySlotClick(int _slotIndex)
	{
		int equipCode = 0;
		if(_slotIndex == 1)			equipCode = _charAbilltyData._battleCharData.GetSlot1();
		else if(_slotIndex == 2)	equipCode = _charAbilltyData._battleCharData.GetSlot2();
		if(equipCode == 0) return;

		EquipmentBasic slotEquipment = EquipmentInfoData.GetEquipmentByCode(equipCode);
		if(slotEquipment == null) return;

		if(FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(2, equipCode, _slotIndex, 0, 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
		}
	}

	/// <summary>
	/// Needs _growType of at least 1, stricter than equipment slots. Slots 1 to 3 read soul items
	/// from the inventory entry, and code 0 opens the soul item picker. Otherwise the viewer gets
	/// the inventory index of the equipped soul item, or 0 when none is found for this character
	/// and code.
	/// </summary>
	void OnSoulItemClick(int _slotIndex)
	{
		if(_charAbilltyData._battleCharData.GetChar()._growType < 1)
		{
			return;
		}
		
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_charAbilltyData._battleCharData.GetBattleInvenIndex());
		
		int soulItemCode = 0;
		if(_slotIndex == 1)			{	SoulItemExtendsData pItem = charInven.GetSoulItem1();	soulItemCode = pItem.GetFullCode();	}
		else if(_slotIndex == 2)	{	SoulItemExtendsData pItem = charInven.GetSoulItem2();	soulItemCode = pItem.GetFullCode();	}
		else if(_slotIndex == 3)	{	soulItemCode = charInven.GetSoulItem3().GetFullCode();	}
		
		if(soulItemCode == 0)
		{
			_objectSoulItemWindow.SetActive(true);
			_objectSoulItemWindow.SendMessage("SetCharSoulItemWindow",
			                                   new ViewerCardInfo(19, soulItemCode, _slotIndex, charInven.GetIndex(), 0, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
			_objectSoulItemWindow.SendMessage("SelectWindow");
		}
		else
		{
			if(FindObjectManager.instance != null)
			{
				uint pUseingSoulItem = 0;
				SoulItemInvenBasic useingSoulItemBasic = SoulItemInvenManager.GetSoulItemInvenByUseing(charInven.GetIndex(), soulItemCode);
				if(useingSoulItemBasic != null)
				{	
					pUseingSoulItem = useingSoulItemBasic.GetIndex();
				}

				_objectViewerCardWindow.SetActive(true);	// 캐릭터 소울아이템이 장착중
				_objectViewerCardWindow.SendMessage("SetCardModalViewerInfo", 
				                                    new ViewerCardInfo(19, soulItemCode, _slotIndex, charInven.GetIndex(), pUseingSoulItem, _charAbilltyData._battleCharData, null, "OnCompleteClose"));
			}
		}
	}

	/// <summary>
	/// Maps count 1 to slot 0 and count 2 to slot 1 for the ability panel's zero-based slot effect;
	/// other counts use 0. Nothing happens while Time.timeScale is 0.
	/// </summary>
	void EquipSlot(ViewerCardInfo _viewerInfo)
	{
		int pSlotIndex = 0;
		if(_viewerInfo.GetCount() == 1)	pSlotIndex = 0;
		else if(_viewerInfo.GetCount() == 2)	pSlotIndex = 1;

		if(Time.timeScale == 0.0f)
		{
			return;
		}
			
		_objectCharAbillty.SetActive(true);
		_objectCharAbillty.SendMessage("SetBattleCharData", _charAbilltyData._battleCharData);

		_objectCharAbillty.SendMessage("SelectEffectSlotItem", pSlotIndex);	// 슬롯별 아이템 선택효과
	}

	/// <summary>
	/// Moves one place back in the sorted inventory. EnableButton disables prev at position 0, and
	/// ShowInvenCharByArray ignores positions that return no character.
	/// </summary>
	public void OnClickPrev()
	{
		uint pInvenIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
		if(pInvenIndex != 0)
		{
			ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(pInvenIndex) - 1);
		}
	}

	public void OnClickNext()
	{
		uint pInvenIndex = _charAbilltyData._battleCharData.GetBattleInvenIndex();
		if(pInvenIndex != 0)
		{
			ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(pInvenIndex) + 1);
		}
	}

	/// <summary>
	/// Builds fresh battle data from the sorted entry at the given position and swaps it in with
	/// viewer type 3. It then updates the voice file, which ChangeCharAbilltyGridInfo does not do.
	/// </summary>
	void ShowInvenCharByArray(int _array)
	{
		CharInvenBasic pChar = CharInvenManager.GetCharSortInvenBasicByArray(_array);
		if(pChar != null)
		{
			BattleCharData pBattleData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(pChar, 0));
			ChangeCharAbilltyGridInfo(new CharCardModalViewerInfo(3, pBattleData));

            _objectVoicePlay.SendMessage("SetVoiceFile", pBattleData.GetCharDesignBasic()._npcPrefeb);
		}
	}

	public void OnClickAbilltyHelpByStat()
	{
		_objectAbilltyHelpWindow.SetActive(true);
		_objectAbilltyHelpWindow.SendMessage("OnSelectHelpType", CharAbilltyHelpWindowType.CAHWT_STAT);
	}

	public void OnClickAbilltyHelpBySkill()
	{
		_objectAbilltyHelpWindow.SetActive(true);
		_objectAbilltyHelpWindow.SendMessage("OnSelectHelpType", CharAbilltyHelpWindowType.CAHWT_SKILL);
	}

	/// <summary>
	/// Sends the character and its current level to the stat simulator; the skill preview below
	/// sends the total skill level instead.
	/// </summary>
	public void OnClickStatePreview()
	{
		_objectAbilltySimultorWindow.SetActive(true);
		_objectAbilltySimultorWindow.SendMessage("SetSimulator", new CharAbilltySimulatorData(_charAbilltyData._battleCharData.GetChar(), _charAbilltyData._battleCharData.GetLevel()));
	}
	
	public void OnClickSkillPreview()
	{
		if(_objectSkillPreviewWindow != null)
		{
			_objectSkillPreviewWindow.SetActive(true);
			_objectSkillPreviewWindow.SendMessage("SetCharSkillPreviewWindow", new SkillPreviewData(_charAbilltyData._battleCharData.GetChar(), _charAbilltyData._battleCharData.GetTotalSkillLevel()));
		}
	}

	/// <summary>
	/// The design data's right-side prefab replaces the default unless it holds "none", and isRight
	/// tells the window which one was used. The window opens on tab 0.
	/// </summary>
	public void OnClickIllustration()
	{
		if(_objectIllustrationWindow != null)
		{
			bool isRight = false;
			string npcPrefeb = _charAbilltyData._battleCharData.GetCharDesignBasic()._npcPrefeb;
			if(_charAbilltyData._battleCharData.GetCharDesignBasic()._npcPrefebR != "none")
			{
				isRight = true;
				npcPrefeb = _charAbilltyData._battleCharData.GetCharDesignBasic()._npcPrefebR;
			}

			_objectIllustrationWindow.SetActive(true);
			_objectIllustrationWindow.SendMessage("SetCharInfo", new IllustrationViewInfo(_charAbilltyData._battleCharData.GetChar(), _charAbilltyData._battleCharData.GetChar()._name, _charAbilltyData._battleCharData.GetCharDesignBasic().GetNpcHelpText(), npcPrefeb, isRight));
			_objectIllustrationWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
		}
	}
}
