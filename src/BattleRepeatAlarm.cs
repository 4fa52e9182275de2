/*
 * Drives the repeat-battle status banner on the battle screen. SetBattleRepeatAlarm either shows
 * the banner with a title line and a remaining-count line, or hides it and may show the setup
 * button. In the result-end state it starts the BattleRepeatProcess countdown, which then asks the
 * result window to retry the stage. When the end-app-quit option is on, FadeIn and FadeOut start
 * each other to cross-fade the two info labels against the app-quit label without end. Both are
 * started by string name, so SetBattleRepeatAlarm can stop them by name before rebuilding the
 * banner.
 */
using UnityEngine;
using System.Collections;

public class BattleRepeatAlarm : MonoBehaviour
{
	public UILabel		_labelAppQuit;
	public UILabel		_labeltitle;
	public UILabel		_labelRemainCount;
	public GameObject	_objectResultWindow;
	public GameObject	_objectBattleRepeatSettingWindow;
	public GameObject	_objectBattleRepeatStateAlarmObject;
	public GameObject	_objectBattleRepeatSettingButton;

	public float		_fadeTime = 1.0f;

	public string		_bbCodePlus;
	public string		_bbCodeMinus;
	public string		_bbCodeDefault;

	private void SetBattleRepeatAlarm()
	{
		// Stop any running cross-fade first, because FadeIn and FadeOut restart each other forever
		// and each call here could otherwise add another loop.
		StopCoroutine("FadeIn");
		StopCoroutine("FadeOut");
		if( BattleRepeatManager.IsBattleRepeat() == true )
		{
			// 반복 전투 설정창 승수 알림
			_objectBattleRepeatSettingButton.SetActive( false );
			_objectBattleRepeatStateAlarmObject.SetActive( true );

			// 현재 승리 횟수/종료되었습니다.
			_labeltitle.alpha		= 1;
			_labelRemainCount.alpha	= 1;
			_labelAppQuit.alpha		= 0;
			if( BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END )
			{
				// 결과창이 켜져있고 카운트가 끝나면 다음 스테이지 진행
				this.StartCoroutine( "BattleRepeatProcess" );
			}
			else
			{
				// 반복전투 진행 중 ( @ )
				string		_tempText	= LocalTextData.GetLocalText( 2301 );
				// The localized text's "#" is replaced by the current repeat count.
				_labeltitle.text		= _tempText.Replace( "#" , BattleRepeatManager.GetRepeatCount().ToString() );
				// Only the value 1 starts the cross-fade; the fade then alternates until it is
				// stopped here on the next call.
				if( BattleRepeatManager.GetEndAppQuit() == 1 )
				{
					this.StartCoroutine( "FadeIn" );
				}
			}

			// 남은 반복 남은 횟수
			System.Text.StringBuilder	_textbuilder	= new System.Text.StringBuilder();
			_textbuilder.Length	= 0;

			switch( ( BattleModeType )BattlePlayManager.GetBattleModeType() )
			{
			case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
				{
					// The duel mode check picks which tier element type to read; every other mode
					// in this case falls to the new-star tier.
					int			_elementType	= BattlePlayManager.IsDuelBattlePlayMode() == true ? ( int )ElementType.ET_EX_DUEL_TIER : ( int )ElementType.ET_EX_NEW_STAR_DUEL_TIER;
					BattleRewardBasic	_tempbasic		= BattleRepeatManager.GetBattleRewardBasicByElementType( _elementType );
					int			_resultCount	= 0;
					int			_tempvalue1		= 0;
					int			_tempvalue2		= 0;
					// With no reward entry all three values stay 0, so the line reads as a "+ 0"
					// gain in the plus colour.
					if( _tempbasic != null )
					{
						_resultCount	= _tempbasic._count;
						_tempvalue1		= _tempbasic._magicValue1;
						_tempvalue2		= _tempbasic._magicValue2;
					}

					// - 획득승급
					if( _resultCount >= 0 )
					{
						// A negative count takes the minus colour and prints its absolute value,
						// e.g. -2 gives "- 2"; "[-]" closes the colour tag that was opened just
						// before.
						_textbuilder.Append( _bbCodePlus ).Append( LocalTextData.GetLocalText( 1406 ) ).Append( "+ " ).Append( _resultCount ).Append( "[-]" );
					}
					else
					{
						_textbuilder.Append( _bbCodeMinus ).Append( LocalTextData.GetLocalText( 1406 ) ).Append( "- " ).Append( Mathf.Abs( _resultCount ) ).Append( "[-]" );
					}
					// * 현재 승급
					_textbuilder.Append( _bbCodeDefault );
					_textbuilder.Append( " " ).Append( _tempvalue1 ).Append( LocalTextData.GetLocalText( 14 ) ).Append( "/" );
					_textbuilder.Append( _tempvalue2 ).Append(	LocalTextData.GetLocalText( 15 ) ).Append( " " );
				}
			break;
			default:
				{
					_textbuilder.Append( _bbCodeDefault );
				}
			break;
			}
			// ⑩남은 반복:@회
			int			_tempIndex		= BattleRepeatManager.GetRepeatOptionCount() - BattleRepeatManager.GetRepeatCount();
			_textbuilder.Append( LocalTextData.GetLocalText( 2544 ).Replace( "@" , _tempIndex.ToString() ) );
			// Closes the _bbCodeDefault colour that both switch branches open.
			_textbuilder.Append( "[-]" );
			_labelRemainCount.text = _textbuilder.ToString();
		}
		else
		{
			// 비활성화 처리 - 반복전투는 전장,대결장에서 노출 되도록 기획변경
			if( BattleRepeatManager.IsSupportRepeatPlayMode() == true )
			{
				// The setup button is shown only in modes that support repeat play, and the status
				// banner is hidden in every case.
				_objectBattleRepeatSettingButton.SetActive( true );
			}
			_objectBattleRepeatStateAlarmObject.SetActive( false );
		}
	}
	private IEnumerator BattleRepeatProcess() // 다음 스테이지 진행
	{
		// 반복 승리 종료
		string		_title		= LocalTextData.GetLocalText( 2302 );
		// The title uses the next run's number (count + 1); the seconds left are appended after it
		// on each tick.
		_title					= _title.Replace( "@" , ( BattleRepeatManager.GetRepeatCount() + 1 ).ToString() );
		int			_remainSec	= GameDefaultData.Data._repeatBattleTime;
		// With _repeatBattleTime of 3 the label shows 3, 2 and 1, one second each; with 0 or less
		// no countdown runs and the check below runs at once.
		while( _remainSec >= 1 )
		{
			_labeltitle.text = string.Format( "{0}{1}" , _title , _remainSec-- );

			yield return new WaitForSeconds( 1.0f );
		}
		// Check again after the wait, because repeat may have been turned off or the result window
		// closed during the countdown.
		if(  BattleRepeatManager.IsBattleRepeat() == true &&
			 _objectResultWindow != null	&& 
			 _objectResultWindow.activeInHierarchy == true	)
		{
			_objectResultWindow.SendMessage( "OnClickRetryStage" );
		}

		GameUtil.Log( "OnComplete BattleRepeatProcess : is Repeat " + ( BattleRepeatManager.IsBattleRepeat() == true ).ToString() );
	}
	public void OnClickRepeatRewardWindow()
	{
		_objectBattleRepeatSettingWindow.SetActive( true );
	}

	private IEnumerator FadeIn()
	{
		// 스레드에 있는 코루틴이 realtimeSinceStartup가 처음 체크되는 시간이 코루틴이 시작 되는것보다 느려 garbageconllection문제가 있어 
		//realtimeSinceStartup 값이 처음 호출될시 초기화를 진행 테스트결과 문제 없이 동작
		float _alpha = 1, _time = 0f, _prevTime = Time.realtimeSinceStartup, _rate = 0;
		while (true)
		{
			_time		+= Time.realtimeSinceStartup - _prevTime;
			_prevTime	= Time.realtimeSinceStartup;
			_rate		= _time / _fadeTime;
			// Ramps from 0 to 1 over _fadeTime seconds; halfway through a 1-second fade, all three
			// labels sit at 0.5 alpha.
			_alpha		= 1 * Mathf.Min( 1 , _rate );
			_labeltitle.alpha		= 1 - _alpha;
			_labelRemainCount.alpha = 1 - _alpha;
			_labelAppQuit.alpha		= _alpha;
			if( _alpha >= 1 )
			{
				break;
			}
			yield return null;
		}
		// Hands over to FadeOut, which reverses the fade and then starts FadeIn again.
		this.StartCoroutine( "FadeOut" );
		yield break;
	}
	private IEnumerator FadeOut()
	{
		float _alpha = 1, _time = 0, _prevTime = Time.realtimeSinceStartup, _rate = 0;
		while (true)
		{
			_time		+= Time.realtimeSinceStartup - _prevTime;
			_prevTime	= Time.realtimeSinceStartup;
			_rate		= _time / _fadeTime;
			// Same ramp as FadeIn with the targets swapped: the info labels come back and the
			// app-quit label fades away.
			_alpha		= 1 * Mathf.Min(1, _rate);
			_labeltitle.alpha		= _alpha;
			_labelRemainCount.alpha = _alpha;
			_labelAppQuit.alpha		= 1 - _alpha;
			if ( _alpha >= 1 )
			{
				break;
			}
			yield return null;
		}
		this.StartCoroutine( "FadeIn" );
		yield break;
	}
}
