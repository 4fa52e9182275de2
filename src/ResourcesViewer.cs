/*
 * Detail panel for one resource item. It spawns an item icon once in Awake, scaled by 1.3, raised
 * 50 units and with its collider off. It then fills the name, help text, optional type-title
 * sprite and icon from a ResourcesBasic. The count label is blanked on each SetResourcesBasic
 * call, so SetItemCount must follow it to show a number.
 */
using UnityEngine;

public class ResourcesViewer : MonoBehaviour {
	public UILabel		_labelName;		//아이템 이름
	public UILabel		_labelCount;	//아이템 갯수
	public UILabel		_labelHelp;		//아이템 도움
	public GameObject	_objectCardTypeTitle;
	
	GameObject	_objectResourcesItemIcon;		//아이콘
	
	void Awake() {
		_objectResourcesItemIcon	= Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_objectResourcesItemIcon.transform.parent			= gameObject.transform;
		_objectResourcesItemIcon.transform.localScale		= new Vector3(1.3f, 1.3f, 1.3f);
		_objectResourcesItemIcon.transform.localPosition	= new Vector3(0, 50f, 0);
		_objectResourcesItemIcon.SendMessage("OnColliderEnabled", false);	//충돌 비활성화
	}
	
	void SetResourcesBasic(ResourcesBasic _basic) {
		_labelName.text						= _basic._name;
		_labelHelp.text						= _basic._help.Replace("$", "\n").Replace("^", "\n");
		_labelCount.text					= string.Empty;

		if (!string.IsNullOrEmpty(_basic._imageTypeTitle) &&
		    _basic._imageTypeTitle != "none") {
			_objectCardTypeTitle.SetActive(true);
			_objectCardTypeTitle.SendMessage("ChangeSpriteByPath", _basic._imageTypeTitle);
		} else {
			_objectCardTypeTitle.SetActive(false);
		}
		
		_objectResourcesItemIcon.SendMessage("SetResourcesInvenBasic", _basic);
	}
	
	//아이템 갯수 출력
	void SetItemCount(int _count) {
		// The n0 format adds group separators with no decimals, so 12345 shows as 12,345 under an
		// English culture.
		_labelCount.text					= string.Format ("{0:n0}",_count);
	}
}
