using System.Collections;
using UnityEngine;

/// <summary>
/// Result animation for one upgrade attempt; reports back to the trigger object with
/// AddRepeatSuccessCount and OnCompleteEffect.
/// </summary>
public class EquipmentSmeltingEffect : MonoBehaviour
{
	public Animation _animParent;												// 강화 이펙트 부모
	public UISprite _spriteRuneIcon, _spriteRuneIcon2;							// 룬 아이콘 2개
	public GameObject _objectRuneGradeMainIcon;									// 룬 아이콘 오브젝트
	public GameObject _objectGrade;												// 강화 등급 오브젝트
	public UILabel _labelRuneGrade;												// 룬 등급 라벨
	public UILabel _labelRuneName;												// 룬 이름 라벨
	public UISprite _spriteStar;												// 룬 등급 표시 별 이미지
	public GameObject _objectMainOption;										// 룬 강화 옵션 오브젝트
	public GameObject[] _objectRanOptionList;									// 룬 강화 옵션 오브젝트 배열
	public GameObject[] _objectRanOptionList2;									// 룬 강화 옵션 오브젝트 배열
	public GameObject[] _objectAnimationList;									// 룬 강화 옵션 오브젝트 배열
	public UISprite[] _effectOptionGradeList;									// 강화옵션 등급 아이콘 이미지 배열
	public float _successFirstDelay;											// 강화성공창 좌측 강화화살표 -> 우측 결과값 화살표 까지 나타나는 경과시간
	public float _successSecondDelay;											// 강화성공창 우측 결과값 화살표 나타남 -> 우측 결과값 변경까지 나타나는 경과시간
	public float _successThirdDelay;											// 강화성공창 우측 결과값 변경 -> S4 등급 애니메이션 나타나는 경과시간
	public float _successFourthDelay;											// 강화성공 이펙트 연출 종료까지 걸리는 경과시간
	public string _successAnim = "EquipSmeltingEffectSuccess-09-tra";			// 강화 성공 애니메이션
	public string _failAnim = "EquipSmeltingEffectFail-09-tra";					// 강화 실패 애니메이션
	public string[] _spritePathGradeAtlas;										// 이펙트 - 등급 아틀라스 경로 배열
	public string[] _spritePathGradeName;										// 이펙트 - 스프라이트 이름 배열

	private GameObject _eventTrigger;											// EquipmentSmeltingContain
	private bool _isEvent = false;												// 강화 이펙트가 진행중인가?
	
	private string _starIconName = "icon_star_gold";                            // 성급 아이콘 이름
	public string[] _iconName = new string[10];                               // 아이콘 이름 배열

	public float _firstDelay = 0.2f;											// 강화실패창 강화화살표 등장 시간
	public float _secondDelay = 0.3f;											// 강화실패창 결과값 아이콘 등장 시간
	public float _thirdDelay = 0.5f;											// 강화실패창 연출 종료 시간

	/// <summary>
	/// Waits one frame, then clears the busy flag so OnClose is not blocked by an interrupted
	/// coroutine.
	/// </summary>
	private IEnumerator AfterApplicationPause()
	{
		yield return null;

		_isEvent = false;
		OnClose();
	}

	/// <summary>
	/// EventTrigger 세팅
	/// </summary>
	/// <param name="_object"></param>
	private void SetEventTrigger( GameObject _object )
	{
		_eventTrigger = _object;
	}

	/// <summary>
	/// 결과창 Close 버튼 액션
	/// </summary>
	public void OnClose()
	{
		// Close is ignored while an effect coroutine runs, so the user cannot close before
		// OnCompleteEffect is sent.
		if( _isEvent )
			return;

		if( _eventTrigger != null )
			_eventTrigger.SendMessage( "OnCloseResultEffect" );

		gameObject.SetActive( false );
	}

	/// <summary>
	/// 강화결과창에 룬 강화 정보 보여주기
	/// </summary>
	/// <param name="_data"></param>
	private void SetSmeltingRuneEffect( EquipSmeltingResultData _data )
	{
		_objectGrade.SetActive( true );
		_labelRuneGrade.text = string.Format( "+{0}", _data.GetStartBasic()._subBasic._powerGrade.ToString() );
		_objectRuneGradeMainIcon.SetActive( true );
		_objectRuneGradeMainIcon.SendMessage( "SetIconGrade", _data.GetStartBasic()._mainBasic._basicGrade );

		ChangeSpriteByPath( _spriteRuneIcon, _data.GetStartBasic()._mainBasic._imageName );
		ChangeSpriteByPath( _spriteRuneIcon2, _data.GetStartBasic()._mainBasic._imageName2 );

		_labelRuneName.text = _data.GetStartBasic()._mainBasic._name;
		_spriteStar.spriteName = _starIconName + _data.GetStartBasic()._mainBasic._star;
		_spriteStar.MakePixelPerfect();

		gameObject.SendMessage( "SetBackgroundGrade", _data.GetStartBasic()._mainBasic._basicGrade );

		_objectMainOption.SetActive( true );
		_objectMainOption.SendMessage( "SetSmeltingEffectResultMainValueByBefore", _data );
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; i++ )
		{
			// Loops over _objectRanOptionList length, so _objectAnimationList and
			// _objectRanOptionList2 must be at least as long.
			_objectAnimationList[i].SetActive( false );
			_objectRanOptionList[i].SetActive( true );
			_objectRanOptionList[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage( "SetEquipmentBasic", _data.GetBeforeResultBasic() );

			_objectRanOptionList2[i].SetActive( true );
			_objectRanOptionList2[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList2[i].SendMessage( "SetEquipmentBasic", _data.GetBeforeBasic() );
		}

		if( _data.IsSuccess() ) // * 강화 성공
		{
			_animParent.Play( _successAnim );
			// Started by name so it can also be stopped by name; each branch sets _isEvent itself
			// after its first frame.
			StartCoroutine( "StartSuccessProcess", _data );
		}
		else // * 강화 실패
		{
			_animParent.Play( _failAnim );
			StartCoroutine( "StartFailProcess", _data );
		}
	}

	/// <summary>
	/// 강화성공창 이펙트 연출 코루틴
	/// </summary>
	/// <param name="_data"></param>
	/// <returns></returns>
	private IEnumerator StartSuccessProcess( EquipSmeltingResultData _data )
	{
		_isEvent = true;
		yield return new WaitForSeconds( _successFirstDelay );
		GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._runeSmeltSuccess );
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList[i].SetActive( true );
			_objectRanOptionList[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage( "SetEquipmentBasic", _data.GetAfterResultBasic() ); // * 강화 후
		}

		yield return new WaitForSeconds( _successSecondDelay ); // 우측 강화후 이미지 연출
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList[i].SendMessage( "OnDisableSUbGradeIcon" );
			// The grade value indexes both sprite path arrays directly, so they need an entry for
			// every grade an option can have.
			int grade = _data.GetAfterResultBasic()._subBasic.GetOptionByArray( i );
			// The atlas is only reloaded when it differs by name, avoiding a fresh lookup for each
			// option.
			if( _effectOptionGradeList[i].atlas != null )
			{
				if( _effectOptionGradeList[i].atlas.name != _spritePathGradeAtlas[grade] )
				{
					UIAtlas atlas = nguiSpriteManager.GetAtlas( _spritePathGradeAtlas[grade] );
					_effectOptionGradeList[i].atlas = atlas;
				}
			}
			else
			{
				UIAtlas atlas = nguiSpriteManager.GetAtlas( _spritePathGradeAtlas[grade] );
				_effectOptionGradeList[i].atlas = atlas;
			}

			_effectOptionGradeList[i].spriteName = _spritePathGradeName[grade];
		}

		yield return new WaitForSeconds( _successThirdDelay ); // 우측 강화후 - S4 연출
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList2[i].SetActive( true );
			_objectRanOptionList2[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList2[i].SendMessage( "SetEquipmentBasic", _data.GetAfterResultBasic() );
		}

		// One frame gives the newly enabled second list time to apply before the first list is
		// refreshed again.
		yield return null; // -> 애니메이션 리스트 반영까지 기다렸다가..
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList[i].SetActive( true );
			_objectRanOptionList[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage( "SetEquipmentBasic", _data.GetAfterResultBasic() );
		}

		// Counted only on the success path, and before OnCompleteEffect so the repeat alarm shows
		// the new total first.
		_eventTrigger.SendMessage( "AddRepeatSuccessCount" );
		_objectMainOption.SetActive( true );
		_objectMainOption.SendMessage( "SetSmeltingEffectResultMainValue", _data );

		yield return new WaitForSeconds( _successFourthDelay ); // 이펙트 종료
		// The trigger may start the next repeat attempt in response, so _isEvent is cleared only
		// afterwards.
		_eventTrigger.SendMessage( "OnCompleteEffect" );

		_isEvent = false;
	}

	/// <summary>
	/// 강화실패창 이펙트 연출 코루틴
	/// </summary>
	/// <param name="_data"></param>
	/// <returns></returns>
	private IEnumerator StartFailProcess( EquipSmeltingResultData _data )
	{
		_isEvent = true;
		yield return new WaitForSeconds( _firstDelay ); // 강화화살표 등장 시간
		GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._runeSmeltFailed );
		for( int i = 0, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList[i].SetActive( true );
			_objectRanOptionList[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage( "SetEquipmentBasic", _data.GetFailResultBasic() );
		}

		yield return new WaitForSeconds( _secondDelay ); // 강화 메인 옵션 값 변경
		_objectMainOption.SetActive( true );
		_objectMainOption.SendMessage( "SetSmeltingEffectResultMainValue", _data );

		yield return new WaitForSeconds( _thirdDelay ); // 이펙트 종료
		_eventTrigger.SendMessage( "OnCompleteEffect" );

		_isEvent = false;
	}

	/// <summary>
	/// Sprite의 Atlas Change
	/// </summary>
	/// <param name="_sprite"></param>
	/// <param name="_name"></param>
	private void ChangeAtlasByName( UISprite _sprite, string _name )
	{
		if( _sprite.atlas != null && _sprite.atlas.name == _name )
			return;

		_sprite.atlas = nguiSpriteManager.GetAtlas( _name );
	}

	/// <summary>
	/// Sprite의 SpriteName Change
	/// </summary>
	/// <param name="_sprite"></param>
	/// <param name="_name"></param>
	private void ChangeSpriteByName( UISprite _sprite, string _name )
	{
		if( _sprite.spriteName == _name )
			return;

		_sprite.spriteName = _name;
	}

	/// <summary>
	/// path로 모두 변경
	/// </summary>
	/// <param name="_sprite"></param>
	/// <param name="_path"></param>
	private void ChangeSpriteByPath( UISprite _sprite, string _path )
	{
		// "none" or an empty path hides the sprite instead of logging an error.
		if( string.IsNullOrEmpty( _path ) || _path == "none" )
		{
			_sprite.gameObject.SetActive( false );
			return;
		}
		_sprite.gameObject.SetActive( true );

		// Path is "atlas*sprite": text before the first '*' is the atlas, the second part the
		// sprite name; anything after a second '*' is ignored.
		string[] spliter = _path.Split( '*' );
		if( spliter.Length < 2 )
		{
			GameUtil.Log( "ChangeSpriteByPath Error Path!!!!! : " + _path );
			return;
		}

		ChangeAtlasByName( _sprite, spliter[0] );
		ChangeSpriteByName( _sprite, spliter[1] );
	}
}
