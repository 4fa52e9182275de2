/*
 * Polls once per second for buff-related changes and, when it sees one, sends UpdateBuff to the
 * buff button parent and to the buff window if each is active in the hierarchy. A change is one of
 * three things: the game-event date list being refreshed, the buff list differing from the copy
 * taken on the previous poll, or DeleteLiveUseItem returning true for the character experience
 * booster. The polling coroutine is restarted on enable and on resume from pause, and stopped on
 * disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TotalBuffManager : MonoBehaviour
{

	public GameObject		_objectBuffButtonParent					= null;	// 버프 시간 체크를 해주는 To Do Controller
	public GameObject		_objectCampaignChapterSelect			= null;	// 모험하기창
	public GameObject		_objectBuffWindow						= null;	// 버프 창	

	// 변경된 UseItemInven 리스트를 얻기 위해
	private List<UseItemInvenBasic> _useItemInvenList				= new List<UseItemInvenBasic>();

	public void Awake()
	{
		StartCoroutine("CheckBuffState");
	}

	void OnApplicationPause( bool _pause )
	{
		if(false==_pause)
		{
			StopAllCoroutines();
			StartCoroutine("AfterApplicationPause");
		}
	}
	
	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine("CheckBuffState");
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// On resume, the poll restarts one frame later rather than in the same call.
	/// </summary>
	private IEnumerator AfterApplicationPause()
	{
		yield return null;
		
		StartCoroutine("CheckBuffState");
	}
	
	// 남은 시간을 체크하는 부분
	private IEnumerator CheckBuffState()
	{
		yield return null;
		
		while(true)
		{
			bool		_interfaceUpdate			= false;
			
			// 이벤트 부분 강제로 갱신, 체크 해줌
			if( EventDateManager.UpdateEventDateDataList(EventDateType.EDT_GAME_EVENT) )
			{
				_interfaceUpdate		= true;
			}

			// 리스트의 변경이 일어나면 버프리스트를 갱신해줌
			{
				int	i	= 0;
				int _max = 0;

				List<UseItemInvenBasic> _list = UseItemInvenManager.GetBuffList();
				// The two lists are compared position by position with !=, so the same items in a
				// different order also count as a change.
				if( _useItemInvenList.Count == _list.Count )
				{
					i			= 0;
					_max		= _list.Count;

					while(i < _max)
					{
						if( _useItemInvenList[i] != _list[i] )
						{
							_interfaceUpdate	= true;
							break;
						}
						i++;
					}
				}
				else
				{
					_interfaceUpdate		= true;
				}

				// The items are copied into a separate snapshot. If GetBuffList returns the
				// manager's own list, this copy is what lets the next poll see a difference.
				_useItemInvenList.Clear();

				i			= 0;
				_max		= _list.Count;
				while( i < _max )
				{
					_useItemInvenList.Add( _list[i] );
					i++;
				}
			}

			if(UseItemInvenManager.DeleteLiveUseItem(ResourcesType.RT_CHAR_EXP_BOOSTER))
			{
				_interfaceUpdate	= true;
			}
			
			if(_interfaceUpdate)
			{
				if(_objectBuffButtonParent.activeInHierarchy)
				{
					_objectBuffButtonParent.SendMessage("UpdateBuff");
				}
				
				if(null != _objectCampaignChapterSelect && _objectCampaignChapterSelect.activeInHierarchy)
				{
					if(_objectBuffButtonParent.activeInHierarchy)
					{
						_objectBuffButtonParent.SendMessage("UpdateBuff");
					}
				}
				
				if(_objectBuffWindow.activeInHierarchy)
				{
					_objectBuffWindow.SendMessage("UpdateBuff");
				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}

}
