/*
 * Shows a soul-item tooltip. SetSoulItemTooltip creates the icon on first use, then fills the
 * icon, name, level label, owning character name and stat panel from a SoulItemExtendsData. Enable
 * and disable register the window with BackButtonManager, and OnClose deactivates it.
 */
using UnityEngine;

public class SoulItemTooltip : MonoBehaviour {
	public Transform		_transformIconParent;
	
	public GameObject		_objectStat;
	public UILabel			_labelSoulItemName;
	public UILabel			_labelSoulItemLevel;
	public UILabel			_labelSoulItemCharName;
	
	
	private GameObject		_objectSoulItemIcon;
	
	public Vector3			_scaleIconBackground = Vector3.one;
	
	private void CreateIconObject()
	{
		if(_objectSoulItemIcon == null)
		{
			_objectSoulItemIcon = (GameObject)Object.Instantiate( Resources.Load("Prefabs/Icon/SoulItemIcon") as GameObject , Vector3.zero , Quaternion.identity );
			
			Transform _iconTransform = _objectSoulItemIcon.transform;
			_iconTransform.parent = _transformIconParent;
			_iconTransform.localPosition = Vector3.zero;
			_iconTransform.localScale = Vector3.one;
			
			_objectSoulItemIcon.SendMessage("OnColliderEnabled" , false );	
			// The background scale is read only at creation, so later edits to
			// _scaleIconBackground do not reach the existing icon.
			_objectSoulItemIcon.SendMessage("SetBackGoundSacle",_scaleIconBackground);
		}
	}
	
	private void SetSoulItemTooltip(SoulItemExtendsData _data)
	{
		CreateIconObject();
		
		SoulItemBasic _basic = _data.GetBasic();
		
		_objectSoulItemIcon.SetActive(true);
		
		_objectSoulItemIcon.SendMessage("SetSoulItemExtendsData" ,  _data);		
		
		_labelSoulItemName.text = _basic._name;
		_labelSoulItemLevel.text = string.Format("{0}{1}" , LocalTextData.GetLocalText(1121) , _data.GetLevel());
		
		CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode(_basic._charUniqueCode);
		// When no character matches the unique code, the character name label keeps whatever text
		// it already had.
		if(charBasic != null)
		{
			_labelSoulItemCharName.text = charBasic._name;
		}
		
		// Stats come from the growth record for the item's current level, the same level shown in
		// the level label.
		_objectStat.SendMessage("SetSoulItemStatInfo" , _basic.GetGrowthBasicByLevel( _data.GetLevel() ) );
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
