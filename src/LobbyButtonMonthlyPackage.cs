/*
 * Turns the monthly button's effect on while any package use item is in the inventory, and opens
 * the FPT_MONTHLY festival window on click. CheckPackageActive polls once a second while no such
 * item is held. While some are held, it waits for the longest remaining use time before checking
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyButtonMonthlyPackage : MonoBehaviour
{
	public GameObject		_objectEffect		= null;

	void Awake()
	{
		_objectEffect.SetActive( false );
	}

	void OnEnable()
	{
		StartCoroutine( "CheckPackageActive" );
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void OnClickButton()
	{
		FestivalDataBasic		_festivalDataBasic		= FestivalData.GetFestivalDataBasicByPackageType( ( int )FestivalPackageType.FPT_MONTHLY );
		if( _festivalDataBasic == null )
			return;

		FestivalManager.Instance.OpenWindowModal( _festivalDataBasic._index, false );
	}

	IEnumerator CheckPackageActive()
	{
		while ( true )
		{
			List<UseItemInvenBasic>		_tempList	= UseItemInvenManager.GetUseItemInvenBasicListByResourcesType( ( int )ResourcesType.PACKAGE );
			if( _tempList.Count > 0 )
			{
				// 사용중인 상품이 있을시
				_objectEffect.SetActive( true );

				int			_remainTime				= 0;
				for (int i = 0, iCount_i = _tempList.Count; i < iCount_i; ++i )
				{
					int		_tempRemainTime			= _tempList[ i ].GetUseItemRemainSec();
					if( _tempRemainTime > _remainTime )
						_remainTime					= _tempRemainTime;
				}

				// For example, items with 300 and 1200 seconds left give a single 1200-second
				// wait.
				yield return new WaitForSeconds( _remainTime );
			}
			else
			{
				_objectEffect.SetActive( false );

				yield return new WaitForSeconds( 1.0f );
			}
		}
		
	}
}
