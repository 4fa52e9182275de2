/*
 * Each time the button is enabled, it sets its label to localized text and applies the enabled
 * gradient colours; a click messages the arena window to start battle readiness.
 */
using UnityEngine;

public class ArenaBattleStartButton : MonoBehaviour {

	public GameObject	_objectArenaWindow;		//window

	public UILabel		_enableText;
	public Color		_enableColorTop;
	public Color		_enableColorBot;
	public Color		_disableColorTop;
	public Color		_disableColorBot;

	void OnEnable()
	{	
		this._enableText.text = LocalTextData.GetLocalText( 1670 );
		this._enableText.gradientTop = this._enableColorTop;
		this._enableText.gradientBottom = this._enableColorBot;
	}

	public void OnClickBattleMode()
	{
		// SendMessage is called without options, so Unity logs an error if the target has no
		// OnStartBattleReady method.
		_objectArenaWindow.SendMessage( "OnStartBattleReady" );
	}
}
