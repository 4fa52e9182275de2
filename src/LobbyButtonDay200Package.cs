/*
 * Shows a countdown for the FPT_DAY_MEMORY package and opens its festival window when clicked.
 * ProcessRemainTime reads the remaining seconds from PackageManager and splits them into hours,
 * minutes and seconds. It ticks once a second, showing the largest nonzero unit on the text object
 * chosen by SetTimeText. The coroutine is started by name so that PurchaseComplete and
 * OnApplicationPause can stop it by name, and resuming re-reads the remaining time. When the count
 * runs out, the button hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Text;

// 상품시간에 따른 상품 패키지 버튼
public class LobbyButtonDay200Package : MonoBehaviour
{
	/// <summary>
	/// Indexed by (int)PackageTimeType, so the entries must follow the enum's order; only the
	/// current entry is active.
	/// </summary>
	public GameObject[]				_objectTimeTextArray	= null;				// 각 타입별
	public int						_warningHour			= 0;				// 경고 시간( 시간 )

	PackageTimeType					_currentTimeType		= PackageTimeType.NORMAL;

	void OnEnable()
	{
		StartCoroutine( "ProcessRemainTime" );
	}

	public void OnClickButton()
	{
		FestivalDataBasic _festivalDataBasic	= FestivalData.GetFestivalDataBasicByPackageType( ( int )FestivalPackageType.FPT_DAY_MEMORY );
		if( _festivalDataBasic == null )
			return;

		FestivalManager.Instance.OpenWindowModal( _festivalDataBasic._index, false );
	}

	IEnumerator ProcessRemainTime()
	{
		int _sec	= 0;	
		int _min	= 0;	
		int _hour	= 0;	
		int _remainSec	= PackageManager.GetPackageRemainTimeByPackageType( FestivalPackageType.FPT_DAY_MEMORY );		

		_hour	= _remainSec / GameUtil.HourSec;
		if( _hour <= 0 )
			_hour = 0;

		_min	= GameUtil.GetRemainMin( _remainSec );
		if( _min <= 0 )
			_min = 0;

		_sec	= GameUtil.GetRemainSec( _remainSec );
		if( _sec <= 0 )
			_sec = 0;

		// The warning text object is used when fewer than _warningHour whole hours remain. With
		// _warningHour at 0 it never is, because _hour is at least 0.
		SetTimeText( ( PackageTimeType )( _hour < _warningHour ? PackageTimeType.WARNING : PackageTimeType.NORMAL ) );

		StringBuilder	_stringBuilder	= new StringBuilder();
		while( true )
		{	
			_stringBuilder.Length = 0;
			if( _hour <= 0 && _min <= 0 && _sec <= 0 )
				break;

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
	
			// Borrowing example: from 1h 0m 0s, one tick makes sec -1, which becomes 59, then min
			// -1, which becomes 59, and hour 0. That hour step also re-runs the warning check, and
			// the warning state changes only on such steps.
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

					SetTimeText( ( PackageTimeType )( _hour < _warningHour ? PackageTimeType.WARNING : PackageTimeType.NORMAL ) );
				}

			}
		}

		gameObject.SetActive( false );
	}

	void SetTimeText( PackageTimeType _timeType )
	{
		_currentTimeType = _timeType;

		for( int i = 0; i < _objectTimeTextArray.Length; ++i )
			_objectTimeTextArray[ i ].SetActive( i == ( int )_currentTimeType );
	}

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
