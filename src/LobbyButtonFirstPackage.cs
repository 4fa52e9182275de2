/*
 * Shows a countdown for the FPT_FIRST package, opens its festival window when clicked, and hides
 * itself once the time is used up. ProcessRemainTime takes the remaining seconds from
 * PackageManager, splits them into hours, minutes and seconds, and counts down once a second. It
 * writes the text to the object chosen by SetTimeText. Starting the coroutine by name lets
 * PurchaseComplete and OnApplicationPause stop it by name, and resuming restarts it from a fresh
 * remaining time.
 */
using UnityEngine;
using System.Collections;
using System.Text;

// 초기시간에 따른 상품 패키지 버튼
public class LobbyButtonFirstPackage : MonoBehaviour
{
	/// <summary>
	/// Indexed by (int)FirstPackageTimeType, so the entries must follow that enum's order.
	/// </summary>
	public GameObject[]				_objectTimeTextArray	= null;				// 각 타입별
	public int						_warningHour			= 0;				// 경고 시간( 시간 )

	FirstPackageTimeType			_currentTimeType		= FirstPackageTimeType.NORMAL;

	void OnEnable()
	{
		StartCoroutine( "ProcessRemainTime" );
	}

	public void OnClickButton()
	{
		FestivalDataBasic _festivalDataBasic	= FestivalData.GetFestivalDataBasicByPackageType( ( int )FestivalPackageType.FPT_FIRST );
		if( _festivalDataBasic == null )
			return;

		FestivalManager.Instance.OpenWindowModal( _festivalDataBasic._index, false );
	}

	IEnumerator ProcessRemainTime()
	{
		int _sec	= 0;	
		int _min	= 0;	
		int _hour	= 0;	
		int _remainSec	= PackageManager.GetPackageRemainTimeByPackageType( FestivalPackageType.FPT_FIRST );		

		_hour	= _remainSec / GameUtil.HourSec;
		if( _hour <= 0 )
			_hour = 0;

		_min	= GameUtil.GetRemainMin( _remainSec );
		if( _min <= 0 )
			_min = 0;

		_sec	= GameUtil.GetRemainSec( _remainSec );
		if( _sec <= 0 )
			_sec = 0;

		// Uses the warning state when fewer than _warningHour whole hours remain; for example, 5
		// hours left with _warningHour 6.
		SetTimeText( ( FirstPackageTimeType )( _hour < _warningHour ? FirstPackageTimeType.WARNING : FirstPackageTimeType.NORMAL ) );

		StringBuilder	_stringBuilder	= new StringBuilder();
		while( true )
		{	
			_stringBuilder.Length = 0;
			if( _hour <= 0 && _min <= 0 && _sec <= 0 )
				break;

			// Hours are shown while any remain, then minutes. In the last minute a fixed counting
			// text is shown, with no number.
			if( _hour > 0 )
			{
				_stringBuilder.Append( _hour ).Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_TIME_HOUR ) ).Append( " " ).Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_REMAIN ) );
			}
			else if( _min > 0 )
			{
				_stringBuilder.Append( _min ).Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_TIME_MIN ) ).Append( " " ).Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_REMAIN ) );
			}
			else
			{
				_stringBuilder.Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_SECONDLY_COUNTING ) ).Append( " " ).Append( LocalTextData.GetLocalText( ( int )SystemLocalTextType.SLT_REMAIN ) );
			}

			_objectTimeTextArray[ ( int)_currentTimeType ].SendMessage( "SetText", _stringBuilder.ToString() );
		
			yield return new WaitForSeconds( 1.0f );
	
			_sec--;
			if( _sec < 0 )
			{
				_sec	+= 60;
				_min--;

				if( _min < 0 )
				{
					_min += 60;
					_hour--;
					if( _hour < 0 )
						break;

					SetTimeText( ( FirstPackageTimeType )( _hour < _warningHour ? FirstPackageTimeType.WARNING : FirstPackageTimeType.NORMAL ) );
				}

			}
		}

		gameObject.SetActive( false );
	}

	void SetTimeText( FirstPackageTimeType _timeType )
	{
		_currentTimeType = _timeType;

		for( int i = 0; i < _objectTimeTextArray.Length; ++i )
			_objectTimeTextArray[ i ].SetActive( i == ( int )_currentTimeType );
	}

	/// <summary>
	/// Hides the button at once, without waiting for the countdown to finish.
	/// </summary>
	void PurchaseComplete()
	{
		StopCoroutine( "ProcessRemainTime" );
		gameObject.SetActive( false );
	}

	// 어플 일시정지 
	void OnApplicationPause( bool pause )
	{
		if( pause )
		{
			StopCoroutine( "ProcessRemainTime" );
		}
		else
		{
			StartCoroutine( "ProcessRemainTime" );
		}
	}
}
