/*
 * Draws one cell of the quest grid by comparing its mission code with the player's current mission
 * code. SetCurrentMissionInvenBasic must be called before SetMissionDataBasic, which otherwise
 * logs and returns. SetSelectCode needs _basic to be set first. Codes below the player's show as
 * complete, the player's own shows as complete or current depending on its state, and higher codes
 * show as disabled. A click sends the cell's mission to the event trigger.
 */
using UnityEngine;

public class QuestGridItem : MonoBehaviour
{
	public string		_normalSpriteName		= "bg_questback1";
	public string		_selectSpriteName		= "bg_questback2";
	public GameObject	_objectCurrentMission;
	public GameObject	_objectComplet;
	public GameObject	_objectDisable;
	public UISprite		_spriteBack;
	public UILabel		_labelNumber;
	public GameObject	_objectLineEff;
	
	public Color		_nomalColorTop;
	public Color		_nomalColorBot;
	public Color		_currentColorTop;
	public Color		_currentColorBot;


	public Vector3		_iconScale				= new Vector3( 0.3f, 0.3f, 1.0f );

	int					_selectCode				= 0;

	MissionInvenBasic	_invenBasic				= null;
	MissionDataBasic	_basic					= null;
	GameObject			_objectEventTrigger		= null;
	GameObject			_objectRewardIcon		= null;
	
	void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}

	void SetSelectCode( int _code )
	{
		_selectCode = _code;
		// Shows the line effect only on the cell whose code matches the selection.
		if( _basic._code == _selectCode )
		{
			_objectLineEff.SetActive( true );
		}
		else
		{
			_objectLineEff.SetActive( false );
		}
	}

	void SetCurrentMissionInvenBasic( MissionInvenBasic _basic )
	{
		_invenBasic = _basic;
	}

	void SetMissionDataBasic( MissionDataBasic _dataBasic )
	{
		if( _invenBasic == null )
		{
			GameUtil.Log ("SetMissionDataBasic _invenBasic is null");
			return;
		}
		// The reward icon is created once and reused on every later call.
		CreateIcon();

		_basic = _dataBasic;
		_labelNumber.text = CampaignModeData.GetMissionCodeByMainQuestIndexOffset( _basic._code ).ToString();

		_objectDisable.SetActive( false );
		_objectComplet.SetActive( false );
		_objectCurrentMission.SetActive( false );

		_objectRewardIcon.SetActive( true );
		_objectRewardIcon.SendMessage( "SetButtonEnable", false );
		_objectRewardIcon.SendMessage( "SetMissionRewardItme", _dataBasic.GetRewardProperties(0) );

		// Codes are compared by value. For example, with the player on 105, cell 103 shows
		// complete, cell 105 shows current or complete depending on its state, and cell 107 shows
		// disabled.
		int _playerCode = _invenBasic.GetMissionDataBasic()._code;

		if( _basic._code == _playerCode )
		{
			if( _invenBasic.GetMissionInvenState() == MissionInvenState.MIS_COMPLETE )
			{
				_labelNumber.gradientTop = _nomalColorTop;
				_labelNumber.gradientBottom = _nomalColorBot;
				_spriteBack.spriteName = _normalSpriteName;
				_objectComplet.SetActive( true );
			}
			else
			{
				_labelNumber.gradientTop = _currentColorTop;
				_labelNumber.gradientBottom = _currentColorBot;
				_spriteBack.spriteName = _selectSpriteName;
				_objectCurrentMission.SetActive( true );
			}
		}
		else if( _playerCode > _basic._code )
		{
			_labelNumber.gradientTop = _nomalColorTop;
			_labelNumber.gradientBottom = _nomalColorBot;
			_spriteBack.spriteName = _normalSpriteName;
			_objectComplet.SetActive( true );
		}
		else
		{
			_labelNumber.gradientTop = _nomalColorTop;
			_labelNumber.gradientBottom = _nomalColorBot;
			_spriteBack.spriteName = _normalSpriteName;
			_objectDisable.SetActive( true );
		}
	}

	public void OnClickItem()
	{
		// Without a trigger object, clicks do nothing.
		if( _objectEventTrigger != null )
		{
			_objectEventTrigger.SendMessage( "SelectQuestGridItem", _basic );
		}
	}

	void CreateIcon()
	{
		if( _objectRewardIcon != null )
		{
			return;
		}

		Transform tr = null;

		// Instantiated at the origin, then parented here at local zero with _iconScale. It stays
		// inactive until SetMissionDataBasic shows it.
		_objectRewardIcon = Instantiate(Resources.Load("Prefabs/MainQuestGuideWindow/QuestRewardItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		tr = _objectRewardIcon.transform;

		tr.parent = transform;
		tr.localPosition = Vector3.zero;
		tr.localScale = _iconScale;

		_objectRewardIcon.SetActive( false );
	}
}
