/*
 * Sets up the enchant button for a piece of equipment: its currency, button text, required amount
 * and remaining-count text. It then colours the cost by whether the user's balance covers it. Both
 * entry points, from extends data or from an inventory entry, lead into UpdateEnchantButton. A
 * click forwards OnEnchant to the enchant window.
 */
using UnityEngine;

public class EquipEnchantActionButton : MonoBehaviour 
{
	public GameObject _objectEquipEnchantWindow;
	public GameObject _objectIcon;
	public UILabel _labelRemainCount;
	public UILabel _labelText;
	
	public UILabel _labelNeed;
	public UILabel _labelCurrent;
	
	public Color _colorAlreadyTop;
	public Color _colorAlreadyBot;
	public Color _colorUnReadyTop;
	public Color _colorUnReadyBot;
	
	private int _needValue;
	ElementType _elementType;
	//=========================================================================
	void SetEnchantActionButton(EquipmentExtendsData _extendsData)
	{
		UpdateEnchantButton
		(_extendsData.GetBasic(), 
		_extendsData.GetExtendsCode(),
		_extendsData.GetExtendsCount());
	}
	
	void SetEnchantActionButtonByInven(EquipInvenBasic _basic)
	{
		UpdateEnchantButton
		(_basic.GetBasic(), 
		_basic.GetExtendsCode(),
		_basic.GetExtendsCount());
	}
	
	/// <summary>
	/// Returns early without touching any label if the main basic or the growth basic is missing,
	/// so the previous display stays.
	/// </summary>
	void UpdateEnchantButton(EquipmentBasic _basic, int _extendsCode, int _extendsCount)
	{
		int _enchantCount = 0;
		
		EquipMainBasic _mainBasic = _basic._mainBasic;
		if(_mainBasic == null)
			return;
			
		EnchantGrowthBasic _growthBasic = _mainBasic.GetEnchantGrowthBasic();
		if(_growthBasic == null)
			return;
		
		// The enchant count is only looked up when the extends count is nonzero; otherwise it
		// stays 0.
		if(_extendsCount != 0)
			_enchantCount = _growthBasic.GetEnchantCount(_extendsCount);
		
		// There are three cases. A set code with a count of 0 uses jewelry at the reset diamond
		// price. An enchant count of 0 uses gold at the base price. Anything else uses gold at the
		// growth price for the next step.
		if(_extendsCode != 0 && _extendsCount == 0)
		{
		    _elementType = ElementType.ET_JEWELRY;
            _labelText.text = LocalTextData.GetLocalText(2491);
            _needValue = _growthBasic._resetDiamondCount;
            _labelRemainCount.text = LocalTextData.GetLocalText(2492).Replace("@", _enchantCount.ToString());
		}
		else if(_enchantCount == 0)
		{
			_elementType = ElementType.ET_GOLD;
			_labelText.text = LocalTextData.GetLocalText(2488);
			_needValue = _growthBasic._goldValue;
			
			// The remaining-count text shows the growth maximum when no code is set, and the
			// extends count otherwise.
			if(_extendsCode == 0)
			    _labelRemainCount.text = LocalTextData.GetLocalText(2492).Replace("@", _growthBasic._maxEnchantCount.ToString());
			else
				_labelRemainCount.text = LocalTextData.GetLocalText(2492).Replace("@", _extendsCount.ToString());
		}
		else
		{
		    _elementType = ElementType.ET_GOLD;
			string _string = LocalTextData.GetLocalText(2490);
			// The text shows the next step number, so an enchant count of 2 shows "3".
			_string = _string.Replace("@", (_enchantCount+1).ToString() );
			_labelText.text = _string;
			_needValue = _growthBasic.GetGrowthGold(_enchantCount);
			_labelRemainCount.text = LocalTextData.GetLocalText(2492).Replace("@", _extendsCount.ToString());
		}
		
	
		_objectIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath((byte)_elementType, 0) );
		// Formats the amount with group separators, for example 12500 becomes "12,500" in an
		// English culture.
		_labelNeed.text = string.Format("{0:n0}", _needValue);
		UpdateCurrency();
	}
	
	void UpdateCurrency()
	{
		// Reads the balance in the currency that UpdateEnchantButton last chose. Before any
		// update, _elementType holds the enum's default value.
		int _currentCurr = UserDataManager.UserData.GetCurrencyCountByElementType((byte)_elementType);
		// Placeholder {1} is the localized prefix and {0} the balance, so the prefix comes first
		// inside the parentheses.
		_labelCurrent.text = string.Format("({1} {0:n0})", _currentCurr, LocalTextData.GetLocalText(222));
		
		// A balance exactly equal to the cost counts as enough.
		if(UserDataManager.UserData.GetCurrencyCountByElementType((byte)_elementType) >= _needValue)
		{
			_labelNeed.gradientTop = _colorAlreadyTop;
			_labelNeed.gradientBottom = _colorAlreadyBot;
		}
		else
		{
			_labelNeed.gradientTop = _colorUnReadyTop;
			_labelNeed.gradientBottom = _colorUnReadyBot;
		}
		
		gameObject.SendMessage("Sort");
	}
	//=========================================================================
	// 버튼 클릭 함수
	//=========================================================================	
	public void OnClickEcnhant()
	{
		_objectEquipEnchantWindow.SendMessage("OnEnchant");
	}
}
