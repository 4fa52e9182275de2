/*
 * One voice-language row. It stores a voice type and a trigger object, and it labels itself from
 * the type. On click it asks for yes/no confirmation unless that type is already selected;
 * confirming sends the type and then a button-click message to the trigger.
 */
using UnityEngine;

public class VoiceGridItem : MonoBehaviour
{
	public UILabel _title;
	
	private GameObject _eventTriggerObject;
	private VoiceType _type;			

	private void SetEventTrigger( GameObject _object )
	{
		_eventTriggerObject = _object;
	}
	
	private void SetVoiceItem( VoiceType _lType )
	{		
		_type = _lType;		
		
		string _lStr = string.Empty;
		// Types other than the two listed leave the title empty.
		switch( _type )
		{
			case VoiceType.KOREAN_DEFAULT :
				_lStr = LocalTextData.GetLocalText(1064);				
				break;				
			case VoiceType.JAPANESE :
				_lStr = LocalTextData.GetLocalText(1067);				
				break;				
		}
		
		_title.text = _lStr;		
	}
	
	public void OnClickSelectLangege()
	{
		if( GameSettingManager.GameSettingData.GetVoiceType() == _type )
			return;
			
		FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(6748), this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2170, 1693) );
	}
	
	private void OnMsgOk()
	{
		_eventTriggerObject.SendMessage( "SelectVoiceType", _type );
		_eventTriggerObject.SendMessage( "OnClickVoiceSelectButton" );
	}
	
	private void OnMsgX()
	{
	}
}
