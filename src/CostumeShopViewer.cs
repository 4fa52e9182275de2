/*
 * Shows the selected costume in a large view and chooses which purchase or use control to offer.
 * SetOpenWindowData must be called first, because the window type and character index are read by
 * SetCharaterViewer, SetBuyButtonState and the request callbacks. SetCharaterViewer sets the
 * picture mode, name, owned label and grade mark, then calls SetBuyButtonState. That method hides
 * every control, then shows one title, button or countdown based on ownership, sales type, package
 * and buy type. Buying and using send requests whose completion callbacks refresh this view and
 * tell the grid object to reselect the costume.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class CostumeShopViewer : MonoBehaviour {

	public GameObject _objectBattleImage;
	public GameObject _objectIllustImage;
	public GameObject _buttonBattleImage;
	public GameObject _buttonIllust;
	public GameObject _objectIllustButtonSelecter;
	public GameObject _objectBattleImageButtonSelecter;
	public GameObject _labelCostumeName;
	public GameObject _labelSpecial;
	public GameObject _labelKeep;

	public GameObject _objectSmallBuyCountLabel;
	public GameObject _objectBigBuyCountLabel;
	public GameObject _objectTimeLabel;
	public GameObject _objectEtcTitleLabel;

	public GameObject _objectBigBuyButton;
	public GameObject _objectBigPackageButton;
	public GameObject _objectSmallBuyButton;
	public GameObject _objectSmallPackage;
	public GameObject _objectCostumeUseButton;
	public GameObject _objectEtcTitle;

	public GameObject _objectSmallButtonCurrencyIcon;
	public GameObject _objectBigButtonCurrencyIcon;
	public GameObject _objectSmallBuyLabelSort;
	public GameObject _objectBigBuyLabelSort;

	public GameObject _objectUiGrid;

	StringBuilder _sb = new StringBuilder();

	CostumeBasic _costumeBasic;
	/// <summary>
	/// True while the illustration is shown and false while the battle image is shown.
	/// SetIllustButtonViewer reads it to switch both images and both buttons together.
	/// </summary>
	bool _bIllustButtonView;

	/// <summary>
	/// Window context: the character inventory index, which is used for growth checks and costume
	/// update requests, and the open type, which is the shop or the inventory window.
	/// </summary>
	CostumeWindowData _windowData;

	#region 

	/// <summary>
	/// Sets the open window data.
	/// </summary>
	/// <param name="_data">Data.</param>
	void SetOpenWindowData(CostumeWindowData _data)
	{
		_windowData = _data;
	}

	/// <summary>
	/// Sets the charater viewer.
	/// </summary>
	/// <param name="_basic">Basic.</param>
	void SetCharaterViewer( CostumeBasic _basic)
	{
		_bIllustButtonView = false;

		_costumeBasic = _basic;

		// A null costume or missing design data returns early and leaves the previous display as
		// it was.
		if( _costumeBasic == null)
		{
			return;
		}

		if( _costumeBasic.GetCharDesignBasic() == null)
		{
			return;
		}

		// The illustration opens first only when an illustration prefab exists and _showType is 0.
		// Any other case opens on the battle image.
		if( _costumeBasic.GetCharDesignBasic().IsIllustrationPrefab)
		{
			if( _costumeBasic._showType == 0)
 			{
				OnCharIllustration();
			}
			else
			{
				OnBattleImage();
			}
		}
		else
		{
			OnBattleImage();
		}
				
		// The illustration tab can be clicked only for designs that have an illustration prefab.
		_buttonIllust.SendMessage("SetButtonEnable", _costumeBasic.GetCharDesignBasic().IsIllustrationPrefab);
		_labelCostumeName.SendMessage("SetText", _costumeBasic.GetCostumeName());

		// The inventory window hides the owned label. Elsewhere it shows text 64020 when the
		// player has a character with this unique code, and 64021 when they do not.
		if( (int)_windowData._type == (int)CostumeWindowOpenType.CWOP_INVENWINDOW)
		{
			_labelKeep.SetActive(false);
		}
		else
		{
			_labelKeep.SetActive(true);

			if( CharInvenManager.GetCharInvenByUniqueCode(_costumeBasic._charUniqueCode)!=null)
			{
				_labelKeep.SendMessage("SetText", LocalTextData.GetLocalText(64020));
			}
			else
			{			
				_labelKeep.SendMessage("SetText", LocalTextData.GetLocalText(64021));
			}
		}

		if( string.IsNullOrEmpty(_costumeBasic._gradeImagePath) || _costumeBasic._gradeImagePath == "none")
		{
			_labelSpecial.SetActive(false);
		}
		else
		{
			_labelSpecial.SetActive(true);
			_labelSpecial.SendMessage("ChangeSpriteByPath", _costumeBasic._gradeImagePath);
		}

		SetBuyButtonState();
	}

	/// <summary>
	/// Sets the state of the buy button.
	/// </summary>
	public void SetBuyButtonState()
	{		
		// Every control starts hidden, so that each branch below only switches on the controls it
		// needs.
		SetButtonActiveState(false);

		// Stops a countdown left from a previously shown costume, which would otherwise turn the
		// package button back on every second.
		StopCoroutine("TimeerProcess");
		
		#region have costume 
		// Owned costumes never reach the purchase logic.
		if( CostumeInvenManager.IsInvenCostume(_costumeBasic._costumeCode) || ItemInvenManager.IsRandomBoxCostume(_costumeBasic._costumeCode))
		{		
			// In the inventory window, text 64001 marks the costume the character is wearing, text
			// 64007 marks a random box costume, and any other owned costume gets the use button.
			// Outside the inventory window, owned costumes always show text 64007.
			if( (int)_windowData._type == (int)CostumeWindowOpenType.CWOP_INVENWINDOW)
			{		
				// use costume button
				if( _costumeBasic._costumeCode == CharInvenManager.GetCharInvenByIndex( _windowData._invenIndex).GetCostumeCode())
				{
					// current use costume
					_objectEtcTitle.SetActive(true);
					_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64001));
				}
				else if(ItemInvenManager.IsRandomBoxCostume(_costumeBasic._costumeCode))
				{
					// randombox costume
					_objectEtcTitle.SetActive(true);
					_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64007));
				}
				else
				{
					// costume change 
					_objectCostumeUseButton.SetActive(true);
				}
			}
			else
			{
				_objectEtcTitle.SetActive(true);
				_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64007));
			}

			return;
		}
		#endregion

		// Reached only for costumes that are not owned.
		DontInvenCostumeButtonState();	
	}

	/// <summary>
	/// Donts the inven costume button state.
	/// </summary>
	void DontInvenCostumeButtonState()
	{
		/////////// do not have costume /////////////////
			
		CostumeSellType sellType = (CostumeSellType)_costumeBasic._salesType;

		// Sales types not listed in this switch leave every control hidden.
		switch( sellType)
		{
		case CostumeSellType.CST_NONE:
			#region NONE

			// A missing character or design only logs, which leaves nothing shown.
			CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_windowData._invenIndex);

			if( charInven == null)
			{
				GameUtil.Log("DontInvenCostumeButtonState CharInvenBasic is null !! : " + _windowData._invenIndex.ToString());
				break;
			}
					
			// The growth value is the last decimal digit of the character's base code. For
			// example, code 2045 gives 5, so a costume with limit 5 or less offers the use button,
			// unless it is the design the character already has.
			int characterGrowthValue = charInven.GetCharBasic()._code % 10;
			CharDesignBasic charDesignBasic = charInven.GetCharDesignBasic();

			if( charDesignBasic == null)
			{
				GameUtil.Log("DontInvenCostumeButtonState CharDesignBasic is null !!");
				break;
			}

			if( charDesignBasic._designCode == _costumeBasic._charDesignCode)
			{
				// current state
				_objectEtcTitle.SetActive(true);
				_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64001));
			}
			else if( characterGrowthValue >= _costumeBasic._limitGrowthValue)
			{
				// open grouth state
				_objectCostumeUseButton.SetActive( true);	
			}
			else
			{			
				_objectEtcTitle.SetActive(true);
				_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64010));		
			}
			#endregion
			break;
		case CostumeSellType.CST_NOMAL:
			#region NOMAL
			// A nonzero package value makes this a package costume. A package value of 0 gives the
			// plain buy button.
			if( _costumeBasic._package != 0)
			{
				// No event list is passed here, unlike in the grid cells.
				int time = CostumeData.CostumeEventState(_costumeBasic,null);

				// A nonzero buy type sells the package directly, and shows text 64009 when the
				// event time is 0. A buy type of 0 shows only a countdown. If that time is 0 or
				// less, the countdown loop never runs and text 64009 appears at once.
				if( _costumeBasic._buyType != 0)
				{	
					if( time == 0)
					{
						// event terminate
						_objectEtcTitle.SetActive(true);
						_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64009));	
					}
					else
					{	
						// package buy
						_objectSmallPackage.SetActive(true);
						_objectSmallBuyButton.SetActive(true);						
						_objectSmallButtonCurrencyIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath( _costumeBasic._buyType, _costumeBasic._buyCode));
						_objectSmallBuyCountLabel.SendMessage("SetText", _costumeBasic._buyCount.ToString());
						_objectSmallBuyLabelSort.SendMessage("Sort");
	
					}
				}
				else
				{
					// time costume
					StartCoroutine("TimeerProcess",time);
				}
			}
			else
			{					
				// basic buy
				_objectBigBuyButton.SetActive(true);
				// The currency icon and price come from the costume's buy type, buy code and buy
				// count. Sort is then sent so that the label group is rearranged with the new
				// text.
				_objectBigButtonCurrencyIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath( _costumeBasic._buyType, _costumeBasic._buyCode));
				_objectBigBuyCountLabel.SendMessage("SetText", _costumeBasic._buyCount.ToString());
				_objectBigBuyLabelSort.SendMessage("Sort");
			}
			#endregion
			break;
		// Costumes earned through events and game modes cannot be bought here, so their sub name
		// is shown as the title.
		case CostumeSellType.CST_IN_GAMEEVENT:
		case CostumeSellType.CST_GUILD:
		case CostumeSellType.CST_DUEL:
		case CostumeSellType.CST_WORLD_BOSS:
		case CostumeSellType.CST_DEVIL_CASTLE:
		case CostumeSellType.CST_ARENA:
			// Event Costume
			_objectEtcTitle.SetActive(true);
			_objectEtcTitleLabel.SendMessage("SetText", _costumeBasic._costumeSubName);
			break;
		}
	}

	#endregion

	#region coroutine

	/// <summary>
	/// Timeers the process.
	/// </summary>
	/// <returns>The process.</returns>
	/// <param name="_sec">Sec.</param>
	IEnumerator TimeerProcess(int _sec)
	{
		// Same countdown as in the grid cell, except that the text is not appended after minutes.
		// Each tick also switches the package button and time label on.
		while( _sec > 0)
		{
			int _day = GameUtil.GetRemainDay(_sec);
			int _hour = GameUtil.GetRemainHour(_sec);
			int _min = GameUtil.GetRemainMin(_sec);
			_sb.Length = 0;

			if( _hour <= 0 && _min <= 0 && _sec <= 0)
			{
				break;
			}

			if( _day > 0)
			{				
				_sb.Append( _day.ToString()).Append( LocalTextData.GetLocalText(11));
			}

			if( _hour > 0)
			{				
				_sb.Append( _hour.ToString()).Append( LocalTextData.GetLocalText(10));

				if( _min > 0)
				{					
					_sb.Append( _min.ToString()).Append( LocalTextData.GetLocalText(9));
				}
			}
			else if( _min > 0)
			{				
				_sb.Append( _min.ToString()).Append( LocalTextData.GetLocalText(9));
			}
			else
			{				
				_sb.Append( LocalTextData.GetLocalText(1418)).Append( " ").Append( LocalTextData.GetLocalText(1116));
			}

			_objectBigPackageButton.SetActive(true);
			_objectTimeLabel.SetActive(true);
			_objectTimeLabel.SendMessage("SetText", _sb.ToString());
			yield return new WaitForSeconds(1f);
			_sec--;
		}

		// At expiry the package button and timer are swapped for text 64009.
		_objectBigPackageButton.SetActive(false);
		_objectTimeLabel.SetActive(false);
		_objectEtcTitle.SetActive(true);
		_objectEtcTitleLabel.SendMessage("SetText",LocalTextData.GetLocalText(64009));		

	}

	#endregion

	/// <summary>
	/// Sets the state of the button active.
	/// </summary>
	/// <param name="_active">If set to <c>true</c> active.</param>
	void SetButtonActiveState(bool _active)
	{
		// Switches off every purchase and use control together. It does not touch the images,
		// name, owned label or grade mark.
		_objectBigBuyButton.SetActive(_active);
		_objectBigPackageButton.SetActive(_active);
		_objectSmallBuyButton.SetActive(_active);
		_objectSmallPackage.SetActive(_active);
		_objectCostumeUseButton.SetActive(_active);
		_objectEtcTitle.SetActive(_active);
		_objectTimeLabel.SetActive(_active);
	}

	#region button event func 

	/// <summary>
	/// Raises the char illustration event.
	/// </summary>
	public void OnCharIllustration()
	{
		// Each tab sets the flag before SetIllustButtonViewer. That method hides the other image
		// and disables the active tab's collider, so the current tab cannot be clicked again.
		_bIllustButtonView = true;
		_objectIllustImage.SetActive(true);
		_objectIllustImage.SendMessage("ShowNpc", _costumeBasic.GetCharDesignBasic()._npcPrefeb);		
		SetIllustButtonViewer();		
	}

	/// <summary>
	/// Raises the battle image event.
	/// </summary>
	public void OnBattleImage()
	{
		_bIllustButtonView = false;
		_objectBattleImage.SetActive(true);
		_objectBattleImage.SendMessage("ChangeSpriteByPath",_costumeBasic.GetCharDesignBasic()._uiCardImageName);	
		SetIllustButtonViewer();
	}

	/// <summary>
	/// Sets the illUst button viewer.
	/// </summary>
	void SetIllustButtonViewer()
	{
		_objectBattleImage.SetActive(!_bIllustButtonView);
		_objectIllustImage.SetActive(_bIllustButtonView);
		_objectIllustButtonSelecter.SetActive(_bIllustButtonView);
		_objectBattleImageButtonSelecter.SetActive(!_bIllustButtonView);
		
		_buttonBattleImage.SendMessage("SetColliderEnable",_bIllustButtonView);
		_buttonIllust.SendMessage("SetColliderEnable",!_bIllustButtonView);		
	}

	#endregion

	/// <summary>
	/// Raises the click costume buy button event.
	/// </summary>
	public void OnClickCostumeBuyButton()
	{
		if( FindObjectManager.instance != null)
		{
			string title = string.Empty;

			#region condition check

			// Only costumes for normal sale can be bought. Others get a message box that closes
			// after 1 second.
			if( _costumeBasic._salesType != (int)CostumeSellType.CST_NOMAL)
			{			
				title = LocalTextData.GetLocalText(2386);	
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(title,gameObject,MsgBoxType.MSG_TIMECLOSE,1f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
				return;
			}
		
			// Owned costumes are refused through PurchaseManager as a duplicate purchase.
			if( CostumeInvenManager.IsInvenCostume(_costumeBasic._costumeCode) || ItemInvenManager.IsRandomBoxCostume(_costumeBasic._costumeCode))
			{
				PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_DUPLICATE_PURCHASE);
				return;
			}

			#endregion

			// The purchase place type depends on whether the view was opened from the inventory or
			// the shop. OnCompleteCostumeBuy is passed as the completion callback.
			if((int)_windowData._type == (int)CostumeWindowOpenType.CWOP_INVENWINDOW)
			{				
				PurchaseManager.Instance.OnProcess( new ShopRequestData( CostumeData.GetCostumePlaceType(CostumePlaceType.CPT_NONE), ShopType.ST_COSTUME, _costumeBasic, gameObject, OnCompleteCostumeBuy));
			}
			else
			{				
				PurchaseManager.Instance.OnProcess( new ShopRequestData( CostumeData.GetCostumePlaceType(CostumePlaceType.CPT_COSTUMESHOP), ShopType.ST_COSTUME, _costumeBasic, gameObject, OnCompleteCostumeBuy));
			}
		}
	}

	// callback

	/// <summary>
	/// Raises the complete costume buy event.
	/// </summary>
	void OnCompleteCostumeBuy()
	{
		// After a purchase from the inventory window, the costume is also applied to the character
		// at _invenIndex. SetBuyButtonState runs again when that request completes.
		if( (int)_windowData._type == (int)CostumeWindowOpenType.CWOP_INVENWINDOW)
		{
			// Costume Update
			WebServerModule.instance.Request(	
				new CostumeUpdateRequest(
					_windowData._invenIndex,
					_costumeBasic._costumeCode, 
					SetBuyButtonState)
				);		
		}

		// The view is refreshed right away. The grid is then told to reselect the costume, which
		// redraws its cells so the owned background shows.
		SetBuyButtonState();
		_objectUiGrid.SendMessage("OnSelectItem", _costumeBasic);
	}

    /// <summary>
    /// Raises the click costume packaege event.
    /// </summary>
    public void OnClickCostumePackaege()
	{
		if( _costumeBasic._package != 0)
		{
			// The package value is used as a festival index, and that festival's window opens as a
			// modal.
			FestivalDataBasic festivalDataBasic = FestivalData.GetFestivalDataBasicByIndex(_costumeBasic._package);

			FestivalManager.Instance.OpenWindowModal( festivalDataBasic._index, false);
		}
	}

	/// <summary>
	/// Raises the click costume use event.
	/// </summary>
	public void OnClickCostumeUse()
	{
		// Applies this costume to the window's character. OnCompleteCostumeUse runs when the
		// server request completes.
		WebServerModule.instance.Request(	
			new CostumeUpdateRequest(
				_windowData._invenIndex,
				_costumeBasic._costumeCode, 
				OnCompleteCostumeUse)
			);					
	}

	/// <summary>
	/// Raises the complete costume use event.
	/// </summary>
	void OnCompleteCostumeUse()
	{	
		// The grid reloads the character first, so that its cells see the costume now in use, and
		// only then reselects and redraws.
		_objectUiGrid.SendMessage("SetCharinvenIndex",_windowData._invenIndex);
		_objectUiGrid.SendMessage("OnSelectItem",_costumeBasic);	
		SetBuyButtonState();
	}
}
