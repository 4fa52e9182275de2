/*
 * Lays out the special mode's result-bag items as a centred row of icons over a background sprite
 * sized to fit them. Awake continues only in special total mode with a basic present. SetBagInven
 * splits the '*'-separated code list and spawns one item prefab per code, passing each one the
 * resource looked up by that code.
 */
using UnityEngine;

public class BattleResultBagInven : MonoBehaviour {
	public UISprite	_spriteBack;		//하위 정렬시킬 백판자
	public float	_defaultBackWidth;
	public float	_defaultBackHeight;
	public float	_defaultItemWidth;	//기본 타입 아이템 넓이
	public float	_defaultItemGap;	//갭
	public Vector3	_invenPosition;

	void Awake() {
		if(BattlePlayManager.IsSpecialTotalMode()) {
			SpecialModeBattleBasic		_basic = BattlePlayManager.GetSpecialModeBattleBasic();
			if(_basic == null) {
				gameObject.SetActive(false);
			} else {
				SetBagInven(_basic._resultBagItemList);
			}
		} else {
			gameObject.SetActive(false);
		}
	}
	
	void SetBagInven(string _itemList) {
		//아이템 리스트를 구함.
		string[]	_strArray	= _itemList.Split('*');
		if(_strArray.Length == 0) {
			gameObject.SetActive(false);
		} else {
			_spriteBack.height 				= (int)_defaultBackHeight;

			// The strip width is the items plus the gaps between them. For 3 items 100 wide with a
			// gap of 10, it is 300 + 20 = 320, and the back sprite becomes the default width plus
			// 320.
			float		_itemTotalWidth		= (_strArray.Length * _defaultItemWidth) + ((_strArray.Length - 1) * _defaultItemGap);
			//기본 여백 + 자식 숫자
			_spriteBack.width				= (int)(_defaultBackWidth + _itemTotalWidth);

			Transform 	_transformInven		= transform;
			_transformInven.localPosition	= new Vector3(_invenPosition.x + (_spriteBack.width * 0.5f),
															_invenPosition.y);
			// The first item's centre sits half an item in from the strip's left edge. With a
			// width of 320 it starts at -110, then 0 and 110, which centres the row.
			float		_itemX				= -(_itemTotalWidth * 0.5f) + (_defaultItemWidth * 0.5f);
			
			//생성
			for(int i = 0, j = _strArray.Length; i < j; i++) {
				GameObject		_objectItem						= Instantiate (Resources.Load( "Prefabs/GameGUI/BattleResultBagItem", typeof(GameObject) ) as GameObject, 
				                                                       Vector3.zero, 
				                                                       Quaternion.identity) as GameObject;
				
				Transform		_transformItem					= _objectItem.transform;
				_transformItem.parent							= transform;
				_transformItem.localScale						= Vector3.one;
				_transformItem.localPosition					= new Vector3(_itemX, 0, 0);
				
				_objectItem.SetActive(true);
				// Each token must parse as an int, or int.Parse throws and stops the loop.
				_objectItem.SendMessage("SetResourceBasic", ResourcesData.GetResourcesBasicByCode(int.Parse(_strArray[i])));
				
				_itemX											= _itemX + _defaultItemWidth + _defaultItemGap;
			}
		}
	}
}
