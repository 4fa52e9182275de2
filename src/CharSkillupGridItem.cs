/*
 * One cell of a character grid: Awake builds its own CharIcon, and SetInvenIndex fills that icon
 * and a name label from a character inventory index. SetEventTrigger must come before
 * SetInvenIndex, because CreateButton passes the stored trigger on to the icon; OnClickCharIcon
 * then reports the cell's index to the same trigger as OnSelectTrigger.
 */
using UnityEngine;

public class CharSkillupGridItem : MonoBehaviour
{
	public GameObject	 _objectCharName;
	public GameObject	 _objectSelect;
	/// <summary>
	/// Each color array is indexed by _star - 1, so a one-star character uses element 0 and every
	/// array needs as many entries as the highest star count.
	/// </summary>
	public Color[]		 _colorNormalChar;
	public Color[]		 _colorAwakeChar;
	public Color[]		 _colorAwakenCompletChar;

	public Vector3 		 _iconPos		= Vector3.zero;
	public Vector3 		 _iconScale		= Vector3.one;

	private GameObject 	 _objectCharIcon;
	private GameObject 	 _objectEventTrigger;
	private CharInvenBasic	 _charInvenBasic		= null;


	public void OnClickCharIcon()
	{
		if( _objectEventTrigger == null )
			return;

		uint charInvenIndex = 0;

		if( _charInvenBasic != null )
		{
			charInvenIndex = _charInvenBasic.GetIndex();

			// Index 0 marks an empty cell, so it is never reported.
			if( charInvenIndex != 0 )
				_objectEventTrigger.SendMessage( "OnSelectTrigger", charInvenIndex );
		}
	}


	private void Awake()
	{
		Object objPrefab = Resources.Load( "Prefabs/Icon/CharIcon", typeof(GameObject) ) as GameObject;
		_objectCharIcon = Instantiate( objPrefab, Vector3.zero, Quaternion.identity ) as GameObject;

		Transform trIcon = _objectCharIcon.transform;

		trIcon.parent = transform;
		trIcon.localScale = _iconScale;
		trIcon.localPosition = _iconPos;

		_objectCharIcon.SetActive( false );
	}

	private void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}


	private void SetInvenIndex( uint _invenIndex )
	{
		// Index 0 clears the cell instead of looking up a character.
		if( _invenIndex == 0 )
		{
			SetEmpty();
			return;
		}

		_objectCharIcon.SetActive( true );

		// The reference is replaced even when the lookup returns null, so a later click on this
		// cell reports nothing.
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex( _invenIndex );
		
		if( _charInvenBasic == null )
		{
			GameUtil.Log( "CharGridItem - SetInvenIndex Inven = null" );
			return;
		}

		CreateButton();
	}

	private void SetSelect(bool _isSelect )
	{
		_objectSelect.SetActive( _isSelect );
	}

	private void SetEmpty()
	{
		_objectCharName.SetActive( false );
		_objectSelect.SetActive( false );
		_objectCharIcon.SetActive( false );
	}

	private void CreateButton()
	{
		if( _charInvenBasic != null )
		{
			CharBasic CharBasic = _charInvenBasic.GetCharBasic();

			// A missing CharBasic empties the cell rather than showing a partial icon.
			if( CharBasic == null )
			{
				SetEmpty();
				GameUtil.Log( "CharGridItem - CreateButton Char 1 = null" );
				return;
			}

			//캐릭터 이름 설정
			SetCharName();

			//설정된 캐릭터의 정보를 전달
			_objectCharIcon.SendMessage( "SetUniqueIndex", _charInvenBasic.GetIndex() );
			_objectCharIcon.SendMessage( "SetEventTrigger", _objectEventTrigger );
			_objectCharIcon.SendMessage( "SetStar", CharBasic );
			_objectCharIcon.SendMessage( "SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName );
			_objectCharIcon.SendMessage( "SetCharType", CharBasic._type );
			_objectCharIcon.SendMessage( "SetCharInvenBasic", _charInvenBasic );
			_objectCharIcon.SendMessage( "SetDisable", false );
			_objectCharIcon.SendMessage( "SetUsable", true );
			_objectCharIcon.SendMessage( "SetLevelByData", new IconLevelData( _charInvenBasic.GetLevel(), CharBasic._growthInfo._maxLevel ) );
			_objectCharIcon.SendMessage( "SetSkillLevel", _charInvenBasic.GetTotalSkillLevel() );
			_objectCharIcon.SendMessage( "SetRune", _charInvenBasic );
		}
	}


	private void SetCharName()
	{
		CharBasic CharBasic = _charInvenBasic.GetCharBasic();

		_objectCharName.SetActive( true );
		
		// A _growType of 3 picks the awaken-complete colors, any other positive value picks the
		// awake colors, and 0 or less picks the normal colors; a four-star character with
		// _growType 2 gets _colorAwakeChar[3].
		if( CharBasic._growType == 3 )
		{
			_objectCharName.SendMessage( "SetTextColor", _colorAwakenCompletChar[CharBasic._star - 1] );
		}
		
		else if( CharBasic._growType > 0 )
		{
			_objectCharName.SendMessage( "SetTextColor", _colorAwakeChar[CharBasic._star - 1] );

		}
		else
		{
		    _objectCharName.SendMessage( "SetTextColor", _colorNormalChar[CharBasic._star - 1] );			
		}
		
		_objectCharName.SendMessage( "SetText", CharBasic._name );
	}
}
