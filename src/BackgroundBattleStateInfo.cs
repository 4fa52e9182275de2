/*
 * Shows the progress of a background repeat battle in a small status widget.
 * SetBackgroundBattleState hides the widget for null or user-cancelled data. Otherwise it writes
 * the remaining count and shows either an in-progress text with a per-frame watcher, or a finished
 * text with an issue marker when results exist. CheckProcess re-runs SetBackgroundBattleState when
 * the end type or repeat count drifts from its snapshot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundBattleStateInfo : MonoBehaviour
{
	public GameObject			_objectIngEffect;
	public GameObject			_objectIssue;
	public UILabel				_labelStateInfo;
	public UILabel				_labelRemainInfo;

	private BackgroundBattleRepeatData _data;
	private BackgroundBattleEndType _type;
	private int					_count;

	private void SetBackgroundBattleState( BackgroundBattleRepeatData _backgroundBattleRepeatData )
	{
		StopAllCoroutines();
		_data		= _backgroundBattleRepeatData;
		if( _data == null )
		{
			StopProcess();
			return;
		}
		if( _data.GetEndType() == BackgroundBattleEndType.BBET_USER_CANCLE )
		{
			StopProcess();
			return;
		}

		// Remaining is max minus current; for example, 10 and 4 gives 6, which is placed at the @
		// in the text.
		_labelRemainInfo.text = LocalTextData.GetLocalText(2544).Replace( "@", ( _data.GetMaxRepeatCount() - _data.GetCurrentRepeatCount() ).ToString() );
		switch( _data.GetEndType() )
		{
		case BackgroundBattleEndType.BBET_NONE :
			{
				_objectIssue.SetActive(false);
				_objectIngEffect.SetActive(true);
				_labelStateInfo.text 	= LocalTextData.GetLocalText(2301).Replace( "#", _data.GetCurrentRepeatCount().ToString() );
				// CheckProcess compares against these snapshots, which are taken only in the
				// in-progress case.
				_type					= _data.GetEndType();
				_count					= _data.GetCurrentRepeatCount();
				StartCoroutine("CheckProcess");
			}
			break;
		default :
			{
				if( _data.GetRepeatResultList().Count != 0 )
				{
					_objectIssue.SetActive(true);
				}
				else
				{
					_objectIssue.SetActive(false);
				}
				_objectIngEffect.SetActive(false);
				_labelStateInfo.text = LocalTextData.GetLocalText(1789).Replace( "#", _data.GetCurrentRepeatCount().ToString() );
			}
			break;
		}
	}

	public void OnClickStateInfo()
	{
		if( _data == null )
		{
			return;
		}

		FindObjectManager.instance.OpenBackgroundBattleWindowByData( _data );

		// A finished battle's widget hides once its window is opened, while a running one stays
		// visible.
		if( _data.GetEndType() != BackgroundBattleEndType.BBET_NONE )
		{
			StopProcess();
		}
	}

	private void StopProcess()
	{
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	private IEnumerator CheckProcess()
	{
		while( true )
		{
			if( _data == null )
			{
				StopProcess();
				break;
			}
			else
			{
				if( _type != _data.GetEndType() )
				{
					SetBackgroundBattleState( _data );
					break;
				}
				else if( _count != _data.GetCurrentRepeatCount() )
				{
					SetBackgroundBattleState( _data );
					break;
				}
			}
			yield return null;
		}
	}
}
