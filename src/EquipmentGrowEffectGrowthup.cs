/*
 * Plays growth results for a list of equipment upgrades, one entry at a time. SetEffect filters
 * the incoming list into _resultList and calls SetResultEffect. SetResultEffect takes the entry at
 * _listArray and runs the SetProcessResultEffect coroutine. That coroutine shows the equipment
 * before growth, plays an animation chosen by grade, swaps in the grown equipment, waits, and
 * calls SetResultEffect again for the next entry. When no entries remain, EffectEnd shows the
 * close and result buttons, fills the icon grid and sends one alarm per result. _isEvent is true
 * while the sequence runs, and the close handlers ignore calls during that time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipmentGrowEffectGrowthup : MonoBehaviour
{
    /// <summary>
    /// Seconds between starting the animation and swapping the display to the grown equipment.
    /// </summary>
    public float _animActiveTime = 0.2f;

    /// <summary>
    /// Seconds the grown equipment stays on screen before the next result starts.
    /// </summary>
    public float _waitTime = 2f;

	public Animation _animParent;

	public UISprite _spriteRuneIcon;
	public UISprite _spriteRuneIcon2;
	public UISprite _spriteRuneBackground;
	public GameObject _objectGradeIcon;
	public GameObject _objectMainValue;
	public UISprite _spriteStar;

	public GameObject _objectIconParent;
    /// <summary>
    /// Awake creates one icon under each of these slots, and _iconList keeps the icons in the same
    /// order as the slots.
    /// </summary>
    public Transform[] _transformIconArray;

	public GameObject _objectSkipButton;
	public GameObject _objectButtonClose;
	public GameObject _objectButtonResult;

	/// <summary>
	/// Background sprite paths indexed by grade minus one, each written as atlas*sprite for
	/// ChangeSpriteByPath.
	/// </summary>
	public string[] _spritePathGrade;

    /// <summary>
    /// The star count is appended to this name to build the star sprite name, e.g. 3 stars gives
    /// icon_star_gold3.
    /// </summary>
    private string _starIconName = "icon_star_gold";

    private List<GameObject> _iconList = new List<GameObject>();

    private readonly string _defaultAnimName = "EquipmentGrowthup_Anim";
	/// <summary>
	/// Receives OnCloseGrowEffect when the finished effect is closed.
	/// </summary>
	private GameObject _eventTrigger = null;
	private List<EquipGrowRequestData> _resultList = new List<EquipGrowRequestData>();
	private bool _isEvent = false;
    /// <summary>
    /// Index of the next _resultList entry to play. OnClickSkip sets it to Count so that the
    /// sequence ends after the entry it shows.
    /// </summary>
    private int _listArray = 0;

    void Awake()
    {
        InitIcon();
    }

    private void InitIcon()
    {
        if (_transformIconArray == null)
        {
            return;
        }

        int len = _transformIconArray.Length;

        for (int i = 0; i < len; ++i)
        {
            GameObject _child = Instantiate(Resources.Load("Prefabs/Icon/GrowthEffectEquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform _transform = _child.transform;

            _transform.parent = _transformIconArray[i];
            _transform.localScale = Vector3.one;
            _transform.localPosition = Vector3.zero;

            _iconList.Add(_child);
        }
    }

	private void SetEventTrigger( GameObject _object )
	{
		_eventTrigger = _object;
	}

	public void OnClose()
	{
		// Closing is ignored while the sequence is still playing.
		if( _isEvent )
		{
			
		}
		else
		{
			if( _eventTrigger != null )
			{
				_eventTrigger.SendMessage( "OnCloseGrowEffect" );
			}
			
			gameObject.SetActive( false );

		}
	}

	public void OnResultPopupClose()
	{
		if( _isEvent )
		{

		}
		else
		{
			_objectIconParent.SetActive( false );
		}
	}

	public void OnClickSkip()
	{
		// Stopping all coroutines cancels the running SetProcessResultEffect so it cannot move on
		// to another entry. The last result is then shown directly. Because _listArray is moved to
		// Count, the SetResultEffect call at the end of that showing goes to EffectEnd.
		StopAllCoroutines();
        
        _listArray = _resultList.Count - 1;

        EquipGrowRequestData _requestData = _resultList[ _listArray ];

        _listArray = _resultList.Count;

		if( _requestData != null && _requestData.GetEffectData() != null )
		{
            SetProcessData( _requestData );   
		}
		else
		{
			EffectEnd();
		}

		_objectSkipButton.SetActive( false );
	}

	private void EffectEnd()
	{
		_isEvent = false;
		_objectSkipButton.SetActive( false );
		_objectButtonClose.SetActive( true );
		_objectButtonResult.SetActive( true );

		// The icon grid is shown only when more than one result was played.
		if( 1 < _resultList.Count )
		{
			OnIconList();
		}

		// Sends one alarm carrying the grown equipment's code for each result that has result
		// data; null entries and entries without data are skipped.
		int len = _resultList.Count;

		for( int i = 0; i < len; ++i )
		{
			if( _resultList[ i ] == null )
			{
				continue;
			}

			if( _resultList[ i ].GetEffectData() == null )
			{
				continue;
			}

			if( _resultList[ i ].GetEffectData().GetResultBasic() == null )
			{
				continue;
			}

			ChannelManager.instance.SendAlarm( ElementType.ET_EQUIP, AlarmCommand.EQUIPMENT_GRADE, (uint)_resultList[ i ].GetEffectData().GetResultBasic()._code );
		}
	}

    public void OnIconList()
    {
        _objectIconParent.SetActive(true);

        int index = 0;   
        int len = _resultList.Count;

        for (int i = 0; i < len; ++i)
        {
            if (_resultList[i].GetEffectData() == null)
            {
                continue;
            }

            _iconList[i].SetActive(true);
            _iconList[index].SendMessage("SetEquipmentBasic", _resultList[i].GetEffectData().GetResultBasic());
            index++;
        }

        for (int i = index; i < _iconList.Count; ++i)
        {
            _iconList[i].SetActive(false);
        }
    }

	private void SetEffect( List<EquipGrowRequestData> _dataList )
	{
		// Setting the flag first keeps OnClose and OnResultPopupClose inactive until EffectEnd
		// clears it.
		_isEvent = true;

      	_resultList.Clear();

      	int len = _dataList.Count;

		for( int i = 0; i < len; ++i )
		{
			// Entries with a zero target index or without effect data are dropped, so every kept
			// entry can be played.
			if( _dataList[ i ].TargetIndex == 0u )
			{
				continue;
			}

			if( _dataList[ i ].GetEffectData() == null )
			{
				continue;
			}

			_resultList.Add( _dataList[ i ] );
		}

		_objectIconParent.SetActive( false );
		_objectButtonClose.SetActive( false );
		_objectButtonResult.SetActive( false );

        _listArray = 0;

		SetResultEffect();
	}

	private void SetResultEffect()
	{
        // 남아 있는 이펙트 체크
        if (_listArray < _resultList.Count)
        {
            // Post-increment: _listArray already points to the following entry while this one
            // plays.
            EquipGrowRequestData _requestData = _resultList[_listArray++];

            if (_requestData == null)
            {
                EffectEnd();
                return;
            }

            if (_requestData.GetEffectData() == null)
            {
                EffectEnd();
                return;
            }

            SetProcessData( _requestData );

            // The skip button appears only when there is more than one entry to step through.
            if (1 < _resultList.Count)
            {
                _objectSkipButton.SetActive(true);
            }
        }
        else
        {
            EffectEnd();
        }
	}

	private void SetProcessData(EquipGrowRequestData _requestData)
	{
		_animParent.Stop();
        // Stopping by name first prevents two sequences from running at once when a new entry
        // starts before the previous one finished. This works because the coroutine is also
        // started by name.
        StopCoroutine("SetProcessResultEffect");
        StartCoroutine( "SetProcessResultEffect", _requestData );
	}

	private IEnumerator SetProcessResultEffect( EquipGrowRequestData _requestData )
	{
		// 성장 후 결과 재료 출력 : 성장 전 장비를 보여줌.
		EquipmentBasic _basic = _requestData.GetEffectData().GetPrevBasic();

		// Grades here start at 1: grade N uses _spritePathGrade[N - 1], so a grade below 1 has no
		// background entry.
		int _prevGrade = _basic._mainBasic._basicGrade;

		ChangeSpriteByPath( _spriteRuneIcon, _basic._mainBasic._imageName );
		ChangeSpriteByPath( _spriteRuneIcon2, _basic._mainBasic._imageName2 );
		ChangeSpriteByPath( _spriteRuneBackground, _spritePathGrade[ _basic._mainBasic._basicGrade - 1 ] );

		_objectGradeIcon.SetActive( true );
		_objectGradeIcon.SendMessage( "SetIconGrade", _basic._mainBasic._basicGrade );

		_spriteStar.spriteName = _starIconName + _basic._mainBasic._star.ToString();
		_spriteStar.MakePixelPerfect();

		_objectMainValue.SetActive( true );
		_objectMainValue.SendMessage( "SetMainValueByBasic", _basic );

		// 성장 후 대상 데이터 들어옴.
		_basic = _requestData.GetEffectData().GetResultBasic();

		int _resultGrade = _basic._mainBasic._basicGrade;

		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeGrowthupSuccess);

		// The animation is chosen from the zero-based grades before and after growth. For example,
		// grade 2 growing to 3 passes 1 and 2 and plays EquipmentGrowthup_Anim2.
		_animParent.Play( GetAnimString(_prevGrade - 1, _resultGrade - 1) );

		yield return new WaitForSeconds( _animActiveTime );

		ChangeSpriteByPath( _spriteRuneIcon, _basic._mainBasic._imageName );
		ChangeSpriteByPath( _spriteRuneIcon2, _basic._mainBasic._imageName2 );
		ChangeSpriteByPath( _spriteRuneBackground, _spritePathGrade[ _basic._mainBasic._basicGrade - 1 ] );

		_objectGradeIcon.SetActive( true );
		_objectGradeIcon.SendMessage( "SetIconGrade", _basic._mainBasic._basicGrade );

		_spriteStar.spriteName = _starIconName + _basic._mainBasic._star.ToString();
		_spriteStar.MakePixelPerfect();

		_objectMainValue.SetActive( true );
		_objectMainValue.SendMessage( "SetMainValueByBasic", _basic );

        yield return new WaitForSeconds(_waitTime);

		// Calling SetResultEffect from inside the coroutine chains the entries until it reaches
		// EffectEnd.
		SetResultEffect();
	}

    /// <summary>
    /// Maps each one-step rise from grade 0 to grade 6 onto animation numbers 1 to 6, and maps the
    /// pair 6 to 3 onto number 7. Every other pair falls back to number 1.
    /// </summary>
    private string GetAnimString( int _prevGrade, int _resultGrade )
    {
        string animNum = "1";

        if (_prevGrade == 0 && _resultGrade == 1)
        {
            animNum = "1";
        }
        else if (_prevGrade == 1 && _resultGrade == 2)
        {
            animNum = "2";
        }
        else if (_prevGrade == 2 && _resultGrade == 3)
        {
            animNum = "3";
        }
        else if (_prevGrade == 3 && _resultGrade == 4)
        {
            animNum = "4";
        }
        else if (_prevGrade == 4 && _resultGrade == 5)
        {
            animNum = "5";
        }
        else if (_prevGrade == 5 && _resultGrade == 6)
        {
            animNum = "6";
        }
        else if (_prevGrade == 6 && _resultGrade == 3)
        {
            animNum = "7";
        }

        return _defaultAnimName + animNum;
    }

	/// <summary>
	/// A path holds an atlas name and a sprite name separated by '*'. An empty path or the literal
	/// none hides the sprite instead. A path without a '*' is logged and leaves the sprite visible
	/// with its previous atlas and image.
	/// </summary>
	private void ChangeSpriteByPath( UISprite _sprite, string _path )
	{
		if( string.IsNullOrEmpty( _path ) || _path == "none" )
		{
			_sprite.gameObject.SetActive( false );
			return;
		}
		
		_sprite.gameObject.SetActive( true );
		
		string[] splitArray = _path.Split('*');
		
		if( splitArray.Length < 2 )
		{
			GameUtil.Log( "ChangeSpriteByPath Error Path!!!!! : " + _path );
			return;
		}
		
		ChangeAtlasByName( _sprite, splitArray[ 0 ] );
		ChangeSpriteByName( _sprite, splitArray[ 1 ] );
	}
	
	private void ChangeAtlasByName( UISprite _sprite, string _name )
	{
		// 이미 같은 아틀라스 사용중이면 다시 호출하지 않음.
		if( _sprite.atlas != null && _sprite.atlas.name == _name )
		{
			return;
		}
		
		_sprite.atlas = nguiSpriteManager.GetAtlas( _name );
	}
	
	private void ChangeSpriteByName( UISprite _sprite, string _name )
	{
		// 기존 이미지와 같으면 다시 호출하지 않음.
		if( _sprite.spriteName == _name )
		{
			return;
		}
		
		_sprite.spriteName = _name;
	}
}
