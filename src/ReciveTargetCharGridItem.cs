/*
 * One character entry in the receive-target grid. SetReciveTargetChar looks up the character by
 * code and fills the name and a simple icon that is created on first use. OnClickInfo asks the
 * event trigger to show that character. OnClickRecive opens a yes/no box, and its confirm handler
 * OnMsgOk reports the choice to the trigger. The trigger is messaged only while it is set and
 * active.
 */
using UnityEngine;

public class ReciveTargetCharGridItem : MonoBehaviour {
	public UILabel _labelCharName;	
	public Vector3 _iconPos;
	public Vector3 _iconScale;			
	
	private GameObject _objectCharIcon;
	private GameObject _objectEventTrigger;	
	private SelectItemBoxDataBasic _selectItemBoxDataBasic; 
	private CharBasic _charBasic;
	
	void SetEventTrigger(GameObject _object){
		_objectEventTrigger = _object;
	}
	
	void CreateCharIcon(){
		if(_objectCharIcon == null){
			_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _charIconTransform = _objectCharIcon.transform;						
			_charIconTransform.parent = transform;
			_charIconTransform.localScale = _iconScale;
			_charIconTransform.localPosition = _iconPos;
		}
	}
	
	void SetReciveTargetChar(SelectItemBoxDataBasic _basic){
		CreateCharIcon();					
		_selectItemBoxDataBasic = _basic;
		
		_charBasic = CharInfoData.GetCharBasicByCode(_selectItemBoxDataBasic._code);
		// An unknown code returns here with _charBasic set to null, keeping the previous name and
		// icon; OnClickRecive and OnMsgOk then do nothing.
		if(_charBasic == null){
			return;
		}
		
		_labelCharName.text = _charBasic._name;
		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("SetStar", _charBasic);
		_objectCharIcon.SendMessage("SetCharPath", _charBasic.Design._uiIconImageName);			
		_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
		_objectCharIcon.SendMessage("SetInActiveRune");		
		_objectCharIcon.SendMessage("OnColliderEnabled", false);
		_objectCharIcon.SendMessage("DisableLevel");
	}
	
	public void OnClickInfo(){
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy){
			_objectEventTrigger.SendMessage("OnSelectCharInfoByCode", _charBasic._code);
		}
	}
	
	public void OnClickRecive(){
		if(_charBasic == null){
			return;
		}
		// The text shows a star, the star count and the name, substituted for '@'. The box reports
		// back to this entry through OnMsgOk.
		string _name = string.Format("★{0} {1}", _charBasic._star.ToString(), _charBasic._name);
		string _message = LocalTextData.GetLocalText(2528).Replace("@", _name);
		FindObjectManager.instance.SetMessageBox(new MessageBoxData(_message, gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2176, 1693));  
	}
	
	void OnMsgOk()
	{	
		if(_charBasic == null){
			return;
		}
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy){
			_objectEventTrigger.SendMessage("OnReviceSelctTarget", _charBasic._code);
		}		
	}
	
	void OnMsgX()
	{		
	}
}
