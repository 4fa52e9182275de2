/*
 * Fills the enchant panel for one piece of equipment and plays its enchant animation. A parent
 * sends SetEnchantInfo or SetEnchantInfoByInven. Each one shows the target icon, fills the
 * material slots from the item's enchant growth data, sets the info text from the current enchant
 * code and hands the data to the enchant button. StarteEquipEnchantResultProcess plays the sound
 * and the action clip, and CheckAnimPlay switches to the wait clip only once the action clip has
 * stopped. Material slots send tooltip requests back here through ShowResourceTooltip.
 */
using UnityEngine;
using System.Collections;

public class EquipEnchantEffect : MonoBehaviour {
	public GameObject _objectEnchantTargetIcon;	
	public GameObject _objectEnchantSkillIcon;
	public Transform _transEnchantSkillIcon;
	public GameObject[] _objectResourceList;
	public GameObject _objectEnchantButton;
	public UILabel _labelInfo;	
	public Animation _enchantAnim;
	public string _waitAnimName;
	public string _actionAnimName;
	
	void OnMoveScreenOut(){
	}
		
	/// <summary>
	/// Asks the enchant button to refresh its currency display each time the panel slides back in,
	/// so the amounts it shows are current.
	/// </summary>
	void OnMoveScreenIn(){
		_objectEnchantButton.SendMessage("UpdateCurrency");
	}
	
	void SetEnchantInfo(EquipmentExtendsData _extendsData){
		// Returns before touching any child if the item has no basic data, so the panel keeps
		// whatever it showed before.
		if(_extendsData.GetBasic() == null){
			GameUtil.Log("_extendsData.GetBasic() null");
			return;
		}
		_objectEnchantTargetIcon.SendMessage("SetEquipIcon", _extendsData.GetBasic());
		SetEquipEnchant(_extendsData.GetBasic());
		SetEnchantSkill(_extendsData.GetExtendsCode());
		_objectEnchantButton.SendMessage("SetEnchantActionButton", _extendsData);
	}
	
	void SetEnchantInfoByInven(EquipInvenBasic _equipInvenBasic){
		if(_equipInvenBasic.GetBasic() == null){
			GameUtil.Log("_extendsData.GetBasic() null");
			return;
		}
		_objectEnchantTargetIcon.SendMessage("SetEquipIcon", _equipInvenBasic.GetBasic());
		SetEquipEnchant(_equipInvenBasic.GetBasic());
		SetEnchantSkill(_equipInvenBasic.GetExtendsCode());
		_objectEnchantButton.SendMessage("SetEnchantActionButtonByInven", _equipInvenBasic);
	}
		
	void SetEquipEnchant(EquipmentBasic _equipmentBasic){		
		if(_equipmentBasic == null){
			GameUtil.Log("SetEquipEnchant _equipmentBasic null");
			return;
		}
		EnchantGrowthBasic _enchantGrowthBasic = _equipmentBasic._mainBasic.GetEnchantGrowthBasic();
		if(_enchantGrowthBasic == null){
			GameUtil.Log("SetEquipEnchant _enchantGrowthBasic null");
			return;
		}
		System.Collections.Generic.List<EnchantResource> _resourceInfoList = _enchantGrowthBasic.GetResourceInfoeList();
		// Slots beyond the material list are hidden, so they do not show what a previous item
		// set in them.
		for(int cnt = 0, max = _objectResourceList.Length; cnt < max; ++cnt){
			_objectResourceList[cnt].SetActive(cnt < _resourceInfoList.Count);
			if(cnt < _resourceInfoList.Count){				
				_objectResourceList[cnt].SendMessage("SetResource", _resourceInfoList[cnt]);
			}
		}		
		// Waits out any running action clip before switching to the wait clip, so refilling the
		// panel right after an enchant does not cut the action animation short.
		StartCoroutine("CheckAnimPlay");
	}
	
	IEnumerator CheckAnimPlay(){
		while(_enchantAnim.IsPlaying(_actionAnimName)){
			yield return null;
		}
		_enchantAnim.Play(_waitAnimName);
	}
	
	/// <summary>
	/// A code of 0 selects one text and any nonzero code selects the other; the skill icon receives
	/// the code in both cases.
	/// </summary>
	void SetEnchantSkill(int _extendsCode){		
		if(_extendsCode == 0){
			_labelInfo.text = LocalTextData.GetLocalText(2489);
		}else{
			_labelInfo.text = LocalTextData.GetLocalText(2506);			
		}
		_objectEnchantSkillIcon.SendMessage("SetEquipEnchantIcon", _extendsCode);		
	}
	
	void StarteEquipEnchantResultProcess(){
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeEnchant);
		_enchantAnim.Play(_actionAnimName);
	}

	void ShowResourceTooltip(ResourcesBasic _resourceBasic)
	{
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetResourceTooltip(_resourceBasic);
	}			
}
