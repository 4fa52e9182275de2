/*
 * Result popup for a new enchant. It plays a sound and shows the granted buff's grade, icon, name,
 * help texts and usable list. It can be closed only after its animation has finished playing.
 */
using UnityEngine;

public class EquipEnchantResult : MonoBehaviour {
	public Animation _resultAnim;
	public GameObject _objectGradeIcon;
	public GameObject _objectBuffIcon;
	public GameObject _objectUsableList;
	public UILabel _labelName;
	public UILabel _labelHelp;
	public UILabel _labelInfo;
	public int _addHeigtEnchant;
	
	void SetNewEnchantBuff(int _extendsCode){
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeEnchantResult);
		EnchantBasic _enchantBasic = EquipmentInfoData.GetEnchantBasicByCode(_extendsCode);
		BuffBasic _buffBasic = BuffInfoData.GetBuffBasicByCode(_enchantBasic._buffCode);
		_objectBuffIcon.SendMessage("ChangeSpriteByPath", _buffBasic._buffBigIcon);
		_objectGradeIcon.SendMessage("SetIconGrade", _enchantBasic._grade);
		_labelName.text = _buffBasic._name;		
		_labelHelp.text = _buffBasic._help1;
		_labelInfo.text = _buffBasic._help2;
		// The usable list is placed below the info label, lowered by the label's height plus
		// _addHeigtEnchant. For example, y 0, height 60 and 20 give y -80.
		Vector3 _pos = _labelInfo.transform.localPosition;
		_pos.y -= (_labelInfo.height + _addHeigtEnchant);
		_objectUsableList.SendMessage("SetUsableList", _enchantBasic.GetUsableList());
		_objectUsableList.SendMessage("SetTransform", _pos);
	}
	
	public void OnClose(){
		if(_resultAnim.isPlaying){
			return;
		}
		gameObject.SetActive(false);			
	}
}
