/*
 * On selection, shows the inventory object and sends it this category to load. Disabling this
 * object hides the inventory again.
 */
using UnityEngine;

public class MissionContain : MonoBehaviour {

	public GameObject _inventoryObject;
	public int _category;

	void SelectWindow(){
		_inventoryObject.SetActive( true );
		_inventoryObject.SendMessage("InitializeInventory", _category, SendMessageOptions.DontRequireReceiver );
	}
	void UnSelectWindow(){
	}
	void OnDisable(){
		_inventoryObject.SetActive( false );
	}
}
