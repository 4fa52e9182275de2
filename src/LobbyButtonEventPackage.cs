/*
 * Shows a countdown for the festival package given by _festivalIndex and opens its window when
 * clicked. OnEnable looks up the festival data and hides the button when there is none. Otherwise
 * ProcessRemainTime reads the remaining seconds from PackageManager and ticks once a second,
 * showing the largest nonzero unit on the text object that SetTimeText keeps active. Starting the
 * coroutine by name lets PurchaseComplete and OnApplicationPause stop it by name, and each restart
 * re-reads the remaining time.
 */
using UnityEngine;
using System.Collections;
using System.Text;

// 상품시간에 따른 상품 패키지 버튼
public class LobbyButtonEventPackage : MonoBehaviour
{
	public int						_festivalIndex			= 0;				// 패키지 인덱스
	/// <summary>
	/// Indexed by (int)PackageTimeType, so the entries must follow the enum's order; only the
	/// current entry is active.
	/// </summary>
	public GameObject[]				_objectTimeTextArray	= null;				// 각 타입별
	public int						_warningHour			= 0;				// 경고 시간( 시간 )

	/// <summary>
	/// Set in OnEnable. OnClickButton does nothing while it is null.
	/// </summary>
	FestivalDataBasic				_festivalBasic			= null;
	PackageTimeType					_currentTimeType		= PackageTimeType.NORMAL;

	void OnEnable()
	{
		_festivalBasic = FestivalData.GetFestivalDataBasicByIndex( _festivalIndex );
		if( _festivalBasic == null )
		{
			gameObject.SetActive( false );
			return;
		}

		StartCoroutine( "ProcessRemainTime" );
	}

	public void OnClickButton()
	{
		if( _festivalBasic == null )
			return;

		FestivalManager.Instance.OpenWindowModal( _festivalBasic._index, false );
	}

	IEnumerator ProcessRemainTime()
	{
		int _sec	= 0;	
		int _min	= 0;
		int _hour	= 0;	
		int _remainSec	= PackageManager.GetPackageRemainTimeByIndex( _festivalBasic._index );

		_hour	= _remainSec / GameUtil.HourSec;
		if( _hour <= 0 )
			_hour = 0;

		_min	= GameUtil.GetRemainMin( _remainSec );
		if( _min <= 0 )
			_min = 0;

		_sec	= GameUtil.GetRemainSec( _remainSec );
		if( _sec <= 0 )
			_sec = 0;

		SetTimeText( ( PackageTimeType )( _hour < _warningHour ? PackageTimeType.WARNING : PackageTimeType.NORMAL ) );

		StringBuilder	_stringBuilder	= new StringBuilder();
		while( true )
		{	
			_stringBuilder.Length = 0;
			// A remaining time of zero or less ends the loop here before any text is shown, and
			// the button then hides itself.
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

			// From 2h 0m 0s, one tick borrows down to 1h 59m 59s. Only such an hour step re-checks
			// the warning state.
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
