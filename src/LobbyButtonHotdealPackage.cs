/*
 * Marks the hot deal button with a new or deadline badge and opens the hot deal window on click.
 * CheckHotdealPackageTimeIssue polls HotDealManager's package list every second and skips bought
 * and unlimited packages. It changes the badges through SetButtonTimeIssue only when the state
 * differs from _prvState. The window prefab is loaded and placed under _windowParent on the first
 * allowed click and reused after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyButtonHotdealPackage : MonoBehaviour
{
	public Transform		_windowParent			= null;
	public GameObject		_objectTimeIssueNew		= null;
	public GameObject		_objectTimeIssueDeadLine= null;

	GameObject				_objectWindow			= null;
	
	string					_createWindowName		= "HotdealPackageWindow";
	
	/// <summary>
	/// The last state shown on the badges, compared on each tick so the badges are not reset
	/// needlessly.
	/// </summary>
	HotdealPackageState		_prvState				= HotdealPackageState.NONE;

	void OnEnable()
	{
		StartCoroutine( "CheckHotdealPackageTimeIssue" );
	}

	void OnApplicationPause( bool pause )
	{
		if( !pause )
		{
			StartCoroutine( "CheckHotdealPackageTimeIssue" );
		}
		else
		{
			StopCoroutine( "CheckHotdealPackageTimeIssue" );
		}
	}

	GameObject CreateWindow()
	{
		// Loaded from Resources under Prefabs/HotdealPackageWindow, named after the prefab, and
		// reset to unit scale and zero local position under the parent.
		GameObject _object			= UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/HotdealPackageWindow/" + _createWindowName, typeof( GameObject )) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		_object.name				= _createWindowName;

		Transform _objectTransform	= _object.transform;
		_objectTransform.parent		= _windowParent;
		_objectTransform.localScale	= Vector3.one;
		_objectTransform.localPosition	= Vector3.zero;

		return _object;
	}

	public void OnClickHotDealPackage()
	{
		// 오픈 조건 체크
		if ( HotDealManager.IsOpenAbleHotDealPackage() )
		{
			if( _objectWindow == null )
				_objectWindow = CreateWindow();

			if( _objectWindow != null )
				_objectWindow.SetActive( true );
		}
	}

	IEnumerator CheckHotdealPackageTimeIssue()
	{
		// Clears both badges before the first check. The list is fetched once per coroutine start,
		// so the restart on resume fetches it again.
		SetButtonTimeIssue( HotdealPackageState.NONE );

		List<HotdealPackageBasic>	_itemList = HotDealManager.GetHotDealPackageBasicList();

		while( true )
		{
			HotdealPackageState	_state		= HotdealPackageState.NONE;
			for (int i = 0, iCount_i = _itemList.Count; i < iCount_i; ++i )
			{
				// 구매완료된 주간,월간상품은 표기하지 않는다
				if( HotDealManager.IsBuyHotDealPackageBasic( _itemList[ i ]._index ) )
					continue;

				// PACKAGE_HOTDEAL_PERIOD_INFINITE (무제한)이면 스킵
				if( _itemList[ i ].GetRemainHotDealEndSec() == 0 )
					continue;

				HotdealPackageState	_itemState	= _itemList[ i ].GetPackageTimeState();
				if( _itemState == HotdealPackageState.NONE )
					continue;

				// A NEW item wins at once. Otherwise the state of the last listed item that is not
				// NONE is kept.
				_state	= _itemState;

				// NEW가 가장 높음
				if( _state == HotdealPackageState.NEW)
					break;								
			}

			if( _prvState != _state )
				SetButtonTimeIssue( _state );

			yield return new WaitForSeconds( 1.0f );
		}
	}

	void SetButtonTimeIssue( HotdealPackageState _type )
	{
		_prvState = _type;
		switch( _prvState )
		{
		case HotdealPackageState.NONE:
			_objectTimeIssueNew.SetActive( false );
			_objectTimeIssueDeadLine.SetActive( false );
			break;

		case HotdealPackageState.NEW:
			_objectTimeIssueNew.SetActive( true );
			_objectTimeIssueDeadLine.SetActive( false );
			break;

		case HotdealPackageState.DEADLINE:
			_objectTimeIssueNew.SetActive( false );
			_objectTimeIssueDeadLine.SetActive( true );
			break;
		}
	}
}
