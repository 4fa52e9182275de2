/*
 * Shows an enchant slot icon: locked by default, and unlocked with its buff icon and effect when
 * both the enchant and its buff are found. SetCharType dims the icon when a character type cannot
 * use the enchant. A click opens the enchant tooltip, or a message box when the slot is empty. The
 * toggle helpers skip any target that is not assigned.
 */
using UnityEngine;

public class EquipEnchantIcon : MonoBehaviour 
{
	public GameObject _objectLockIcon;
	public GameObject _objectIcon;
	public GameObject _objectEffect;
	public GameObject _objectDisable;
	
	EnchantBasic _enchantBasic;
	BuffBasic _buffBasic;
	
	void SetEquipEnchantIcon(int _code)
	{		
		_enchantBasic = EquipmentInfoData.GetEnchantBasicByCode(_code);
	
		_objectIcon.SetActive(false);
		
		SetActiveLock(true);
		SetActiveEffect(false);
		SetActiveUable(false);
		
		if(_enchantBasic != null)
		{
			_buffBasic = BuffInfoData.GetBuffBasicByCode(_enchantBasic._buffCode);		
			
			if(_buffBasic != null)
			{
				SetActiveLock(false);
				SetActiveEffect(true);
				_objectIcon.SetActive(true);
				_objectIcon.SendMessage("ChangeSpriteByPath", _buffBasic._buffBigIcon );
			}
		}
	}
	
	/// <summary>
	/// Only has an effect after SetEquipEnchantIcon has found both records. It can only turn the
	/// effect off and the overlay on; SetEquipEnchantIcon is what resets them.
	/// </summary>
	void SetCharType(int _charType)
	{
		if(_enchantBasic == null)
			return;
		
		if(_buffBasic == null)
			return;
			
		if(_enchantBasic.IsUsableCharType(_charType) == false )
		{
			SetActiveEffect(false);
			SetActiveUable(true);
		}
	}
	
	public void OnClickEnchantIcon()
	{
		if(_enchantBasic == null || _buffBasic == null)
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(
				new MessageBoxData(LocalTextData.GetLocalText(2500), 
				null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE,
				string.Empty, string.Empty));
				
			return;
		}
		
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetEnchantTooltip(_enchantBasic);		
	}
	
	void SetActiveLock(bool _isActive)
	{
		if(_objectLockIcon != null)
		{
			_objectLockIcon.SetActive(_isActive);
		}	
	}
	
	void SetActiveEffect(bool _isActive)
	{
		if(_objectEffect != null)
		{
			_objectEffect.SetActive(_isActive);	
		}
	}
	
	void SetActiveUable(bool _isActive)
	{
		if(_objectDisable != null)
		{
			_objectDisable.SetActive(_isActive);
		}		
	}
}
