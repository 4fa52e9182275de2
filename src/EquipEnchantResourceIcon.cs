/*
 * One material slot in the enchant panel. It shows a material's icon, name, owned count and
 * required count, and colours them by whether the owned count meets the requirement. Clicking the
 * slot sends the stored resource back to the enchant effect object so it can show a tooltip.
 */
using UnityEngine;

public class EquipEnchantResourceIcon : MonoBehaviour {
	public GameObject _objectEquipEnchantEffect;
	public GameObject _objectIcon;
	public GameObject _objectAlreadyEffect;
	public UILabel _labelTitle;
	public UILabel _labelCurrentCount;
	public UILabel _labelNeedCount;
	public Color _colorAlreadyIcon;
	public Color _colorUnReadyIcon;
	public Color _colorAlreadyTop;
	public Color _colorAlreadyBot;
	public Color _colorUnReadyTop;
	public Color _colorUnReadyBot;
	private ResourcesBasic _resourceBasic;
	
	void SetResource(EnchantResource _data){
		_resourceBasic = ResourcesData.GetResourcesBasicByCode(_data._code);
		if (_resourceBasic != null){
			_objectIcon.SendMessage("ChangeSpriteByPath", _resourceBasic._imageBigIcon);
			_labelTitle.text = _resourceBasic._nameNoneBB;
			// The owned count stays 0 when the inventory lookup finds no stack. For example, a
			// need of 3 with no stack shows 0/3 in the unready colours with the effect hidden.
			ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode(_data._code, 1);
			int _currentCount = 0;
			if(_itemInvenBasic != null){
				_currentCount = _itemInvenBasic.GetCount();
			}
			if(_currentCount >= _data._count){
				_objectIcon.SendMessage("SetSpriteColor", _colorAlreadyIcon);
				_labelCurrentCount.gradientTop = _colorAlreadyTop;
				_labelCurrentCount.gradientBottom = _colorAlreadyBot;
				_objectAlreadyEffect.SetActive(true);
			}else{
				_objectIcon.SendMessage("SetSpriteColor", _colorUnReadyIcon);
				_labelCurrentCount.gradientTop = _colorUnReadyTop;
				_labelCurrentCount.gradientBottom = _colorUnReadyBot;
				_objectAlreadyEffect.SetActive(false);
			}
			_labelCurrentCount.text = _currentCount.ToString();			
		}		
		// The required count is written even when the resource code is not found; in that case the
		// icon, title and owned count keep their earlier values.
		_labelNeedCount.text = string.Format("/{0}", _data._count);
	}
	
	public void OnClickInfo(){
		_objectEquipEnchantEffect.SendMessage("ShowResourceTooltip", _resourceBasic);
	}
}
