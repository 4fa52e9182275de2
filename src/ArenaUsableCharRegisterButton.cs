/*
 * Shows the issue marker when IsAbleMatching(false) or IsAbleAttackCharCheck fails. The check runs
 * on Awake when _isIssueCheck is set, and on SetButton or UpdateData messages. A click opens the
 * character select window.
 */
using UnityEngine;

public class ArenaUsableCharRegisterButton : MonoBehaviour
{
	public GameObject _objectUsableCharSelectWindow;//캐릭터선택창
	public GameObject _objectIssue;
	public bool _isIssueCheck;

	void Awake()
	{
		if( _isIssueCheck == true )
		{
			SetButton();		
		}
	}
	
	void SetButton()
	{
		bool issue = false;
		if( ArenaManager.IsAbleMatching(false) == false){
			issue = true;
		}
		if( ArenaManager.IsAbleAttackCharCheck() == false ){
			issue = true;
		}

		if( _objectIssue != null )
		{
			_objectIssue.SetActive( issue );
		}
	}
	
	void UpdateData(){ //이벤트핸들러
		SetButton();
	}

	public void OnClickUsableCharRegister(){
		_objectUsableCharSelectWindow.SetActive( true );
		// Registers this button as the trigger, so the select window can message it back, for
		// example with UpdateData.
		_objectUsableCharSelectWindow.SendMessage( "SetEventTrigger", base.gameObject );
		_objectUsableCharSelectWindow.SendMessage( "SetData" );
	}
}
