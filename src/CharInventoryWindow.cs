/*
 * Runs the character inventory screen, switching between a normal browsing mode and the sell, lock
 * and favorite management modes, and passing each change to child objects through SendMessage.
 * Icon clicks arrive in OnClickIconType and are routed by the current mode. Sell mode builds a
 * capped selection list and a running gold total. Lock and favorite modes flip a state flag, apply
 * it locally and send it to the server. Normal mode opens a viewer. OnSellClick checks the
 * selection and opens a yes/no box, and OnMsgOk sends either the sale or an inventory-open request
 * depending on the mode; SetManagementType clears the selection on every mode change.
 */
using System.Collections.Generic;
using UnityEngine;


public class CharInventoryWindow : MonoBehaviour
{
	/// <summary>
	/// Scene objects assigned in the inspector; most are reached only by SendMessage with a method
	/// name, so a renamed receiver fails at runtime rather than at compile time.
	/// </summary>
	public GameObject       _objectGrowthWindow;
	public GameObject		_objectCharCardWindow;
	public GameObject		_objectCharInvenController;
	public GameObject		_objectAddSlotButton;	
	public GameObject		_objectSellUI;
	public GameObject		_objectSellButton;
	public GameObject		_objectTitleInvenCount;
    public GameObject		_objectCharCombinationButton;
    public GameObject		_objectPieceCombinationButton;
    public GameObject       _objectCharSynthesisButton;
    public GameObject       _objectCharSkillTransmissionButton;
	public GameObject		_objectPopularCharWindow;
	public GameObject		_objectMessageBox;
	public GameObject[]		_objectSortButtonList;
	public GameObject		_objectLockModeButton;
	public GameObject		_objectFavoriteModeButton;
	public GameObject		_objectManagementModeContain;
	public GameObject		_objectEquipmentWindow;
	
	/// <summary>
	/// Gold total of the sell selection, adjusted on each toggle in OnClickIconType and reset to 0
	/// by SetManagementType.
	/// </summary>
	private int				_saleValue		= 0;
	/// <summary>
	/// Inventory index of the last clicked character; SetManagement treats 0 as no selection, and
	/// OnEnable resets it to 0.
	/// </summary>
	private uint            _selectCharInvenIndex	= 0;
	private CharInvenBasic  _selectCharInvenBasic	= null;
	
	/// <summary>
	/// Cap on the sell selection: with 9 picked a tenth is added, and with 10 picked the next add
	/// shows a message instead.
	/// </summary>
	private readonly int	_maxSelectCount = 10;
	/// <summary>
	/// Inventory indices picked for sale, in click order; the first entry names the sale in the
	/// confirm text, and the list is passed to the grid controller and the sale request.
	/// </summary>
	private List<uint>		_selectIndexList  = new List<uint>();
    
    private InvenManagementType _managementType;
	
	/// <summary>
	/// Hands slot purchase for characters to InventoryMaxCheckManager, naming
	/// OnCompleteInventoryOpen as the method to call on this object when done; nothing happens if
	/// the manager instance is absent.
	/// </summary>
	public void OnClickAddSLot()
	{
        if (InventoryMaxCheckManager.instance)
        {
            InventoryMaxCheckManager.instance.OnAddSlotByType(ElementType.ET_CHAR, this.gameObject, "OnCompleteInventoryOpen");
        }
	}
	
	public void OnSellOpenClick()
	{
        // Switching modes clears the selection, so the grid is redrawn to drop any old highlights.
        SetManagementType(InvenManagementType.IMT_SELL);
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}
	
	/// <summary>
	/// Rechecks every selected character before asking for confirmation; the first failing check
	/// shows its message and aborts the whole sale, so one ineligible pick blocks all of them.
	/// </summary>
	public void OnSellClick()
	{
		System.Text.StringBuilder builder	= new System.Text.StringBuilder();

		bool		isPopupBox	= false;
		string		iconPath	= GameDefaultData._msgBoxIconChar1path;

		// With nothing selected, a notice is shown and no confirmation box opens.
		if (_selectIndexList.Count == 0)
		{
			_objectMessageBox.SetActive(true);
			_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1286), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}

        builder.Length		= 0;
        int repeatSize		= _selectIndexList.Count;
        CharInvenBasic      charInvenBasic;
        CharBasic           charBasic;

        for (int count = 0; count < repeatSize; ++count)
        {
            charInvenBasic	= CharInvenManager.GetCharInvenByIndex(_selectIndexList[count]);

            if (charInvenBasic == null)
            {
                GameUtil.Log("ManagerContain  _charInvenBasic is null InvenIndex : " + _selectIndexList[count]);
                return;
            }

            // The leader character, territory characters, locked characters and characters in any
            // of the three deck kinds below cannot be sold; a deck lookup other than -1 means the
            // character sits in that deck.
            if (charInvenBasic.GetIndex() == UserDataManager.UserData.GetLeaderChar())
            {
                _objectMessageBox.SetActive(true);
                _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1003), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
            }

			if (charInvenBasic.IsTerritory())
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2062), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (charInvenBasic.IsLock())
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1523), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return;
            }

			if (CharDeckManager.GetDuelDeckArrayByInvenIndex(charInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2350), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(charInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2861), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(charInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2992), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			charBasic		= charInvenBasic.GetCharBasic();
            if (charBasic == null)
            {
                GameUtil.Log("ManagerContain  _charBasic is null CharCode : " + charInvenBasic.GetCode());
                return;
            }

			// Only the first character on the warning list adds the warning text and switches the
			// box icon; isPopupBox stops later flagged characters from repeating it.
			if (!isPopupBox && charInvenBasic.IsIncludeWarningList(true))
			{
				isPopupBox	= true;
				builder.Append(LocalTextData.GetLocalText(2263)).Append(LocalTextData.GetLocalText(2293));

				iconPath	= GameDefaultData._msgBoxIconChar2path;
			}
		}

		// The confirm text names the first selected character by star, name and level.
		CharInvenBasic  invenChar		= CharInvenManager.GetCharInvenByIndex(_selectIndexList[0]);
		CharBasic       basicChar		= invenChar.GetCharBasic();

        builder.Append("[").Append(LocalTextData.GetLocalText(57)).Append(basicChar._star).Append(" ");
        builder.Append(basicChar._name).Append("]").Append(" Lv.").Append(invenChar.GetLevel()).Append(" ");

        // Further picks are given as a count, e.g. 4 selected gives the first one's name followed
        // by 3.
        if (repeatSize > 1)
        {
            builder.Append(LocalTextData.GetLocalText(1281)).Append(" ")
				.Append(repeatSize - 1).Append(LocalTextData.GetLocalText(1282)).Append("\n").Append(LocalTextData.GetLocalText(1283));
        }
        else if (repeatSize == 1)
        {
            builder.Append(LocalTextData.GetLocalText(2049)).Append("\n").Append(LocalTextData.GetLocalText(1283));
        }

		if (builder.Length > 0)
		{
			// The box targets this object, so the player's answer arrives in OnMsgOk or OnMsgX.
			_objectMessageBox.SetActive(true);
			_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(builder.ToString(), this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, MsgCommandType.MCT_NONE, LocalTextData.GetLocalText(2167), LocalTextData.GetLocalText(1693), iconPath));
		}
	}
	public void OnModeCancel()
	{
		// Returns to normal mode, dropping the selection and its gold total.
		SetManagementType(InvenManagementType.IMT_NONE);
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}
	public void OnClickPopularChar()
	{
		_objectPopularCharWindow.SetActive(true);
		_objectPopularCharWindow.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
	}
    public void OnClickSynthesis()
    {
        // Opens the growth window in synthesis mode, passes this object to it through
        // SetEventTrigger, then deactivates this window, which runs OnDisable.
        _objectGrowthWindow.SetActive(true);
        _objectGrowthWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData((int)GrowthType.GT_SYNTHESIS, 0));
        _objectGrowthWindow.SendMessage("SetEventTrigger", this.gameObject);
		
		gameObject.SetActive(false);
    }
    public void OnClickCharSkillTransmission()
    {
        // Same as OnClickSynthesis but opens the skill transmission mode.
        _objectGrowthWindow.SetActive(true);
        _objectGrowthWindow.SendMessage("OnOpenWindow", new GrowthWindowOpenData((int)GrowthType.GT_CHAR_SKILL_TRANSMISSION, 0));
        _objectGrowthWindow.SendMessage("SetEventTrigger", this.gameObject);
		
		gameObject.SetActive(false);
    }
	public void OnClickLockMode()
	{
		SetManagementType(InvenManagementType.IMT_LOCK);
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}
	public void OnClickFavoriteMode()
	{
		SetManagementType(InvenManagementType.IMT_FAVORITE);
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}
    /// <summary>
    /// Opens the equipment window for the given character, packed as a ViewerCardInfo with the
    /// equipment popup type and OnCompleteClose as the callback name; skipped when no window is
    /// assigned.
    /// </summary>
    private void OpenEquipmentWindow(CharInvenBasic _charInvenBasic)
    {
        if (_objectEquipmentWindow != null)
        {
            _objectEquipmentWindow.SetActive(true);

			_objectEquipmentWindow.SendMessage("SetCharEquipmentWindow", new ViewerCardInfo((int)POPUPTYPE.POPUP_EQUIPMENT, 0, 0, _charInvenBasic.GetIndex(), 0, new BattleCharData(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, 0)), null, "OnCompleteClose", false));

        }
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }
    void OnDisable()
    {
        // Coroutines keep running when LoadingManager.IsNotChangeLevel() returns true; otherwise
        // they are stopped.
        if (LoadingManager.IsNotChangeLevel())
            return;
        StopAllCoroutines();
    }
	/// <summary>
	/// Each opening resets the view type, the clicked index and the mode, then refreshes the sort
	/// buttons and the title, so no sale selection survives closing the window.
	/// </summary>
	void OnEnable () 
	{
        _objectCharInvenController.SendMessage("SetViewType", UserDataManager.CharInventoryViewType);
		_selectCharInvenIndex	= 0;

        SetManagementType(InvenManagementType.IMT_NONE);
		SetSortButtonList();
		SetTitle();
	}
	void OnMsgOk()
	{
        // This handler answers the yes/no boxes aimed at this object, so the mode picks the
        // request: any management mode sends the selection for sale, and normal mode sends a
        // character inventory-open request.
        if (_managementType != InvenManagementType.IMT_NONE)
        {
            WebServerModule.instance.Request(new CharSaleReward(_selectIndexList, OnCompleteCharaterSaleReward));
        }
        else
        {
            InventoryOpenRequest request = new InventoryOpenRequest((int)ElementType.ET_CHAR, OnCompleteInventoryOpen);
            WebServerModule.instance.Request(request);
        }
	}
	void OnMsgX()
	{
	}
	void OnMoveScreenOut()
	{
	}
	void OnMoveScreenIn()
	{
        // Re-sorts the inventory with the saved sort type and direction before refreshing, so the
        // grid matches the sort buttons.
        CharInvenManager.CharItemListSortByType(new SortInfoData(UserDataManager.CharInventorySortType, UserDataManager.CharInventorySortDescending, false, 5), null);
		UpdateInfo();
	}
	
	
	void SetTitle()
	{
		// Shows sorted count over maximum, e.g. 45 characters with room for 100 gives "45/100".
		_objectTitleInvenCount.SendMessage("SetText",string.Format("{0}/{1}", CharInvenManager.GetCharItemSortCount(), UserDataManager.UserData.GetMaxCharInventory()));
		_objectTitleInvenCount.SendMessage("Sort");
	}	
	
	/// <summary>
	/// Clears the gold total and the selection before setting the mode, so no stale picks carry
	/// over. Normal mode shows the standard buttons, with synthesis and skill transmission shown
	/// only when their data allows. The three management modes hide those buttons and show either
	/// the sell UI or the management container. The grid controller is told the new mode in every
	/// case.
	/// </summary>
	void SetManagementType(InvenManagementType _type)
	{	
		_saleValue		= 0;
		_selectIndexList.Clear();

		_managementType = _type;

		switch(_managementType)
		{
			case	InvenManagementType.IMT_NONE:
				{
					_objectSellUI.SetActive(false);

					_objectSellButton.SetActive(true);
					_objectAddSlotButton.SetActive(true);
					_objectLockModeButton.SetActive(true);
					_objectFavoriteModeButton.SetActive(true);
					_objectCharCombinationButton.SetActive(true);
					_objectPieceCombinationButton.SetActive(true);
                    _objectCharSynthesisButton.SetActive(CharSynthesisData.IsUseSynthesis());
                    _objectCharSkillTransmissionButton.SetActive(CharSkillTransmissionData.IsAbleSkillTransmission());
					
					// In normal mode the management container is notified only while it is active
					// in the hierarchy.
					if (_objectManagementModeContain.activeInHierarchy)
						_objectManagementModeContain.SendMessage("SetInvenManagementType", (int)_managementType);

					_objectCharInvenController.SendMessage("SetInvenManagementType", (int)_managementType);
				} break;
			case	InvenManagementType.IMT_SELL:
            case    InvenManagementType.IMT_LOCK:
            case    InvenManagementType.IMT_FAVORITE:
				{
					_objectSellButton.SetActive(false);
					_objectAddSlotButton.SetActive(false);
					_objectLockModeButton.SetActive(false);
					_objectFavoriteModeButton.SetActive(false);
					_objectCharSynthesisButton.SetActive(false);
					_objectCharCombinationButton.SetActive(false);
					_objectPieceCombinationButton.SetActive(false);
                    _objectCharSkillTransmissionButton.SetActive(false);
					
					if (_managementType == InvenManagementType.IMT_SELL)
					{
						_objectSellUI.SetActive(true);
						_objectSellUI.SendMessage("SetInvenItemType", InvenItemType.IIT_CHARACTER);
						_objectSellUI.SendMessage("SetSaleType", (int)_managementType);
					}
					else if(_managementType == InvenManagementType.IMT_LOCK || _managementType == InvenManagementType.IMT_FAVORITE)
					{
						_objectManagementModeContain.SetActive(true);
						_objectManagementModeContain.SendMessage("SetInvenManagementType", (int)_managementType);
					}

					_objectCharInvenController.SendMessage("SetInvenManagementType", (int)_managementType);
				} break;
		}
	}
	
	private void ReserveSelectCharTargetIndex(uint _index)
	{	
	}

	
	/// <summary>
	/// Refreshes the count title, then asks the controller to redraw the grid.
	/// </summary>
	private void UpdateInfo()
	{
		SetTitle();
		UpdateGridItem();
	}
	
	
	
	private void ChangeEquipment()
	{
		_objectCharInvenController.SendMessage("ChangeEquipment");
	}
	
	
	
	private void UpdateGridItem()
	{
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}
	
	/// <summary>
	/// Stores the index and opens the viewer only when the inventory record exists.
	/// </summary>
	private void SelectCharacterInven(uint _index)
	{	
		_selectCharInvenIndex = _index;
		_selectCharInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectCharInvenIndex);
		
		if (_selectCharInvenBasic == null)
			return ;
		
		ShowCharacterViewer();
	}

	private void ShowCharacterViewer()
	{
        // Looks the record up again by the stored index and converts it to battle data for the
        // card window's inventory viewer popup.
        CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectCharInvenIndex);
        
        if (charInvenBasic == null)
            return ;

        BattleCharData battleCharData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(charInvenBasic, 0));

		_objectCharCardWindow.SetActive(true);
		_objectCharCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo((int)POPUPTYPE.POPUP_CHAR_INVEN_VIEWER, battleCharData));
	}
	
	/// <summary>
	/// Routes an icon click by mode: sell mode validates and toggles the pick, lock and favorite
	/// modes change the character's state, and normal mode opens a viewer.
	/// </summary>
	private void OnClickIconType(ViewerCardInfo _viewerInfoData)
	{
		_selectCharInvenIndex	= _viewerInfoData.GetCharInvenIndex();
		_selectCharInvenBasic	= CharInvenManager.GetCharInvenByIndex(_selectCharInvenIndex);
		
		// These checks mirror OnSellClick and add IsSalePossibleChar, so an ineligible character
		// is refused when clicked as well as when the sale is confirmed.
		if (_managementType == InvenManagementType.IMT_SELL)
		{
            if (_selectCharInvenBasic.GetIndex() == UserDataManager.UserData.GetLeaderChar())
            {
                _objectMessageBox.SetActive(true);
                _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1003), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return ;
            }

            if (_selectCharInvenBasic.IsLock())
            {
                _objectMessageBox.SetActive(true);
                _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1523), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return ;
            }

			if (CharDeckManager.GetDuelDeckArrayByInvenIndex(_selectCharInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2350), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_selectCharInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2861), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_selectCharInvenBasic.GetIndex()) != -1)
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2992), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

			if (_selectCharInvenBasic.IsTerritory())
			{
				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2062), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}

            if (_selectCharInvenBasic.IsSalePossibleChar() == false)
            {
                _objectMessageBox.SetActive(true);
                _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(432), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return ;
            }

			// Clicking a picked character removes it and subtracts its gold, e.g. picks worth 100
			// and 250 total 350, and clicking the 100 one again leaves 250.
			if (_selectIndexList.Contains(_selectCharInvenBasic.GetIndex()))
			{
				_selectIndexList.Remove(_selectCharInvenBasic.GetIndex());
				_saleValue -= _selectCharInvenBasic.GetSaleGoldValue();
			}
			else
			{
				if (_selectIndexList.Count >= _maxSelectCount)
				{
					_objectMessageBox.SetActive(true);
					_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1285), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				else
				{
					_selectIndexList.Add(_selectCharInvenBasic.GetIndex());
					_saleValue += _selectCharInvenBasic.GetSaleGoldValue();
				}
			}
			
			// These updates also run when the cap refused an add, redisplaying the unchanged count
			// and value.
			_objectSellUI.SendMessage("SetCount", _selectIndexList.Count);
			_objectSellUI.SendMessage("SetValue", _saleValue);

            _objectCharInvenController.SendMessage("SetSelectIndexList", _selectIndexList);
        }
        else if (_managementType == InvenManagementType.IMT_LOCK || _managementType == InvenManagementType.IMT_FAVORITE)
        {
            SetManagement();
        }
        else
        {
			ShowViewerSelectType(_viewerInfoData);
        }
	}

	private void SetManagement()
	{
		// Index 0 means no character was clicked, so nothing is changed.
		if(_selectCharInvenIndex == 0)
			return;

		CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectCharInvenIndex);

		if(_charInvenBasic != null)
		{
			byte lockState = 0;
			// Lock mode flips the lock flag and keeps favorite, e.g. a locked favorite becomes
			// FAVORITE and an unlocked favorite becomes LOCK_FAVORITE; favorite mode flips the
			// favorite flag and keeps lock in the same way.
			if(_managementType == InvenManagementType.IMT_LOCK)
			{
				if(_charInvenBasic.IsLock())
				{
                    lockState = _charInvenBasic.IsFavorite() ? (byte)SpecialState.FAVORITE : (byte)SpecialState.NONE;
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterUnLock);
				}
				else
				{
                    lockState = _charInvenBasic.IsFavorite() ? (byte)SpecialState.LOCK_FAVORITE : (byte)SpecialState.LOCK;
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterLock);
				}
			}
			else if(_managementType == InvenManagementType.IMT_FAVORITE)
			{
                // When IsFavoritePossibleChar() returns true, a message is shown and no state
                // change or request is made.
                if (_charInvenBasic.IsFavoritePossibleChar())
                {
					if (FindObjectManager.instance != null)
					{
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(660), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					} 
					return;
                }

				if (_charInvenBasic.IsFavorite())
				{
					lockState = _charInvenBasic.IsLock() ? (byte)SpecialState.LOCK : (byte)SpecialState.NONE;
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterFavoritesOff);
				}
				else
				{
					lockState = _charInvenBasic.IsLock() ? (byte)SpecialState.LOCK_FAVORITE : (byte)SpecialState.FAVORITE;
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterFavoritesOn);
				}
			}
            // The new state is applied locally first, then sent to the server with
            // CharInvenStateUpdate.
            CharInvenManager.SetCharInvenState(_charInvenBasic, lockState, true);

			CharInvenStateUpdate	request = new CharInvenStateUpdate(_charInvenBasic.GetIndex(), lockState);
			WebServerModule.instance.Request(request);
        }
	}

	private void ShowViewerSelectType(ViewerCardInfo _viewerInfoData)
	{
		// A count of 0 opens this window's own character viewer; otherwise FindObjectManager shows
		// the viewer, and nothing opens if its instance is absent.
		if (_viewerInfoData.GetCount() == 0)
		{
			ShowCharacterViewer();
		}
		else
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetViewer(_viewerInfoData);
			} 
		}
	}

	/// <summary>
	/// After the sale completes, the title count is refreshed and a timed notice is shown. Sell
	/// mode is then re-entered, which clears the sold indices and the gold total before the
	/// controller reloads the grid.
	/// </summary>
	private void OnCompleteCharaterSaleReward()
	{
		SetTitle();
		NextSellOk();
		
		SetManagementType(InvenManagementType.IMT_SELL);
		_objectCharInvenController.SendMessage("InvenItemChangeByUpdate", false);
	}

    /// <summary>
    /// Callback for both the slot purchase and the inventory-open request; refreshes the count
    /// title and the controller's slot bounds.
    /// </summary>
    private void OnCompleteInventoryOpen()
    {
		SetTitle();
		_objectCharInvenController.SendMessage("UpdateMinMaxSlot");
    }

	
	private void NextSellOk()
	{
		_objectMessageBox.SetActive(true);
		// The notice closes by itself after 1.5 seconds.
		_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(56), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Pushes the saved sort type and direction to each sort button, then the same settings to the
	/// grid controller.
	/// </summary>
	private void SetSortButtonList()
	{	
		for (int i = 0; i < _objectSortButtonList.Length; ++i)
		{
            _objectSortButtonList[i].SendMessage("SetSelectSortButton", UserDataManager.CharInventorySortType);
            _objectSortButtonList[i].SendMessage("SetSortDecending", UserDataManager.CharInventorySortDescending);
		}

        _objectCharInvenController.SendMessage("SetSortType", new SortInfoData(UserDataManager.CharInventorySortType, UserDataManager.CharInventorySortDescending, false, 5));
	}

	void OnClickSortTypeButton(int _type)
	{
		// Clicking the active type flips direction only for level, index and star; for other types
		// the click returns without any refresh.
		if (UserDataManager.CharInventorySortType == _type)
		{
            if (_type == (int)CharSortType.CIST_INVEN_LEVEL || _type == (int)CharSortType.CIST_INVEN_INDEX || _type == (int)CharSortType.CIST_STAR)
            {
                UserDataManager.CharInventorySortDescending = !UserDataManager.CharInventorySortDescending;
            }
			else
			{
				return ;
			}
		}
		else
		{
			// A new type always starts descending; both values are kept in UserDataManager, so
			// OnEnable and OnMoveScreenIn reuse them later.
			UserDataManager.CharInventorySortType = _type;

                UserDataManager.CharInventorySortDescending = true;
        }
		
        SetSortButtonList();
		
		_objectCharInvenController.SendMessage("UpdateGridItem");
	}


}
