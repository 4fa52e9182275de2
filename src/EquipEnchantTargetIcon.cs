/*
 * Shows the equipment being enchanted. On first use it builds one equip icon prefab under this
 * object and reuses it afterwards, then fills that icon and the name label.
 */
using UnityEngine;

public class EquipEnchantTargetIcon : MonoBehaviour {
	
	private GameObject _objectEquipIcon;
	public UILabel _labelEquipName;
	
	void CreateIcon(){
		if(_objectEquipIcon == null){
			_objectEquipIcon = Instantiate(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _equipIconTransform = _objectEquipIcon.transform;						
			_equipIconTransform.parent = transform;
			_equipIconTransform.localPosition = Vector3.zero;
			_equipIconTransform.localScale = Vector3.one;
			_objectEquipIcon.SendMessage("OnColliderEnabled", false);
		}
	}
	
	void SetEquipIcon(EquipmentBasic _equipmentBasic){
		CreateIcon();
		// Hiding the icon first means a null equipment leaves it hidden, while the name label
		// keeps its last text.
		_objectEquipIcon.SetActive(false);
		if(_equipmentBasic != null){
			_objectEquipIcon.SetActive(true);
			_objectEquipIcon.SendMessage("SetEquipmentBasic", _equipmentBasic);			
			_objectEquipIcon.SendMessage("SetEquipmentGrade");			
			_labelEquipName.text = _equipmentBasic._mainBasic._name;
		}	
	}		
}
