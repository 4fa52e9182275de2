/*
 * Shows an equipment tooltip. SetEquipTooltip builds the icon on first use, then fills the icon,
 * the name, the "+grade" label and the stat panel from the EquipmentBasic in an
 * EquipmentTooltipData. Enabling and disabling the object registers and unregisters it with
 * BackButtonManager, and OnClose deactivates it, which triggers the unregister.
 */
using UnityEngine;

/// <summary>
/// Pairs an equipment record with a character type; SetEquipTooltip reads only _basic.
/// </summary>
public class EquipmentTooltipData
{
	public EquipmentBasic _basic;
	public int _charType;
	
	public EquipmentTooltipData( EquipmentBasic _basic , int _charType )
	{
		this._basic = _basic;
		this._charType = _charType;
	}
}

public class EquipmentTooltip : MonoBehaviour {
	public Transform		_transformIconParent;
	
	public GameObject		_objectTilteSort;
	public GameObject		_objectStat;
	public UILabel			_labelEquipName;
	public UILabel			_labelEquipLevel;
	
	private GameObject		_objectEquipmentIcon;
	
	private void CreateIconObject()
	{
		// The null check makes the icon a single instance that every later call reuses. It is
		// placed at the local origin under the icon parent, at unit scale, with its collider
		// disabled.
		if(_objectEquipmentIcon == null)
		{
			_objectEquipmentIcon = (GameObject)Object.Instantiate( Resources.Load("Prefabs/Icon/EquipIcon") as GameObject , Vector3.zero , Quaternion.identity );
			
			Transform _iconTransform = _objectEquipmentIcon.transform;
			_iconTransform.parent = _transformIconParent;
			_iconTransform.localPosition = Vector3.zero;
			_iconTransform.localScale = Vector3.one;
			
			_objectEquipmentIcon.SendMessage("OnColliderEnabled" , false );
		}
	}
	
	private void SetEquipTooltip(EquipmentTooltipData _data)
	{
		CreateIconObject();
		
		EquipmentBasic _basic = _data._basic;
		
		_objectEquipmentIcon.SetActive(true);
		
		_objectEquipmentIcon.SendMessage("SetEquipmentBasic" ,  _basic);		
		_objectEquipmentIcon.SendMessage("DisableEquipmentGrade");
		
		_labelEquipName.text = _basic._mainBasic._name;
		_labelEquipLevel.text = string.Format("+{0}" , _basic._subBasic._powerGrade);
		// Sort runs only after both labels hold their new text, so it lays out the updated
		// contents.
		_objectTilteSort.SendMessage("Sort");
		
		_objectStat.SendMessage("SetEquipmentBasic" , _basic );
	}
	
	private void OnEnable()
	{
		BackButtonManager.OpenWindow( this.gameObject );
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow( this.gameObject );
	}
	
	public void OnClose()
	{
		this.gameObject.SetActive(false);
	}
}
