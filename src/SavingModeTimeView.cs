/*
 * Shows the date, a 24-hour clock and a blinking colon, using two loops. OnEnable restarts them
 * and OnDisable stops them. Both loops wait in real time, so Time.timeScale does not slow them.
 */
using System;
using System.Collections;
using UnityEngine;

public class SavingModeTimeView : MonoBehaviour
{
	public UILabel _labelHour;
	public UILabel _labelMinute;
	public UILabel _labelDay;
	public GameObject _objectColon;
	public float _colonTime = 1.0f;

	int _weekTextCode = 601;

	void OnEnable()
	{
		StopCoroutine( "ProccesTime" );
		StartCoroutine( "ProccesTime" );

		StopCoroutine( "ProccesColonOnOff" );
		StartCoroutine( "ProccesColonOnOff" );
	}

	void OnDisable()
	{
		StopCoroutine( "ProccesTime" );

		StopCoroutine( "ProccesColonOnOff" );
	}

	IEnumerator ProccesTime()
	{
		while ( true )
		{
			// The month and day are joined with local texts 99 and 11. The weekday text code is
			// 601 plus GlobalDateManager.GetTodayWeek().
			_labelDay.text = string.Format(
				"{0}{1} {2}{3} {4}",
				DateTime.Now.ToString("MM"),
				LocalTextData.GetLocalText( 99 ),
				DateTime.Now.ToString("dd"),
				LocalTextData.GetLocalText( 11 ),
				LocalTextData.GetLocalText( _weekTextCode + GlobalDateManager.GetTodayWeek() ) );

			_labelHour.text = DateTime.Now.ToString("HH");
			_labelMinute.text = DateTime.Now.ToString("mm");

			// The refresh comes 60 seconds after the previous one, counted from enable rather than
			// from the minute boundary.
			yield return new WaitForSecondsRealtime( 60.0f );
		}
	}

	IEnumerator ProccesColonOnOff()
	{
		while ( true )
		{
			// Flips the colon's visibility every _colonTime seconds.
			_objectColon.SetActive( !_objectColon.activeInHierarchy );

			yield return new WaitForSecondsRealtime( _colonTime );
		}
	}
}
