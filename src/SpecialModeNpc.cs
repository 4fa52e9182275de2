/*
 * Shows the NPC character, name and story text for the current special mode tab, and resizes the
 * speech background to fit the text. SetModeTabNpc returns any NPC already shown to
 * NpcPrefabsManager before taking the one for the current tab, so switching tabs does not pile up
 * NPC objects.
 */
using UnityEngine;

public class SpecialModeNpc : MonoBehaviour 
{
	public UISprite		_backGroundSprite				= null;

	public UILabel		_curLabelNpcName				= null;
	public UILabel		_contentLabel					= null;

	public Vector3		_npcEnterPos					= Vector3.zero;

	private GameObject	_objectNpc						= null; 
		
	void SetModeTabNpc()
	{	
		if(NpcPrefabsManager.Instance == null)
			return;
		
		if(_objectNpc != null)
		{
			NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectNpc);
		}
		
		SpecialModeBattleBasicList list = SpecialModeData.GetSpecialModeBasicListByType(SpecialModeManager.GetCurrentModeType());		
		
		_objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab(list.GetArarmCharacterFileByIndex(SpecialModeManager.GetCurrentTabIndex()), transform, _npcEnterPos, Quaternion.identity);
		
		if(_objectNpc != null)
		{
			if(_objectNpc.GetComponent<FadeEffectRecursive>() == null)
				_objectNpc.AddComponent<FadeEffectRecursive>();
			
			NGUITools.SetActive(_objectNpc, true);
			
			_objectNpc.SendMessage("SetColor", 1.0f);
		}
				
		string description = LocalTextData.GetLocalText(list.GetStoryDescriptionCode(SpecialModeManager.GetCurrentTabIndex()));
	
		_curLabelNpcName.text = LocalTextData.GetLocalText(list.GetArarmCharacterNameCode( SpecialModeManager.GetCurrentTabIndex()));
		
		//nguiBUG 자동 줄바꿈 개행문자
		description = description.Replace("\\n", string.Empty);
					
		_contentLabel.text = description;
				

		float boderHeight;

		// printedSize is read after the text is assigned. For example, a printed height of 100 at
		// scale 1, borders of 10 and 10, and a label at y -30 give 100 + 20 + (30 - 10) × 2.8 =
		// 176.
		boderHeight = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
		boderHeight += _backGroundSprite.border.y + _backGroundSprite.border.w + ((-_contentLabel.transform.localPosition.y) - _backGroundSprite.border.y ) * 2.8f;
						
		_backGroundSprite.height = Mathf.RoundToInt(boderHeight);
	}
}
