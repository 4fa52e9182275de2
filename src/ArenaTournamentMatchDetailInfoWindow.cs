/*
 * Shows the two players of one match and keeps related views in step. SetInfo stores the match and
 * fills or empties each player panel. In the lobby state, a user with observer authority sends an
 * entry-list request, whose callback shows and sets the observer button; otherwise the button is
 * hidden. RefreshDetailInfo refreshes the group list, the cheer status button and the owner
 * window, then runs SetInfo again with the stored match.
 */
using UnityEngine;
public class ArenaTournamentMatchDetailInfoWindow : MonoBehaviour
{
	public GameObject	_objectPlayerDetailInfo1;
	public GameObject	_objectPlayerDetailInfo2;
	public GameObject	_objectGroupItemList;
	public GameObject	_objectCheerStatusButton;
	public GameObject	_objectObserverButton;
	
	/// <summary>
	/// RefreshDetailInfo and the observer button both read this, so SetInfo must run before either
	/// of them.
	/// </summary>
	private ArenaTournamentMatchInfo		_matchInfo;
	private GameObject						_objectOwnerWindow;		//자신을 호출한 윈도우
	/// <summary>
	/// The default is lobby, which is the only state in which SetInfo requests entry info.
	/// </summary>
	private ArenaTournamentMatchDetailInfoWindowState _windowState = ArenaTournamentMatchDetailInfoWindowState.ATMDIWS_LOBBY;
//======================================	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
	
//======================================	
	private void Awake()
	{
		//세부정보
		_objectPlayerDetailInfo1.SendMessage("SetEventTrigger", gameObject);
		_objectPlayerDetailInfo2.SendMessage("SetEventTrigger", gameObject);
	}
	
	//============================================================================
	//set
	private void SetOwnerWindow(GameObject _objectOwnerWindow)
	{
		this._objectOwnerWindow = _objectOwnerWindow;
	}
	
	private void SetWindowState(ArenaTournamentMatchDetailInfoWindowState _windowState)
	{
		this._windowState = _windowState;
	}
		
	//데이터 설정
	private void SetInfo(ArenaTournamentMatchInfo _info)
	{
		_matchInfo = _info;
		
		//유저1
		if(_info._player1 == null)
			_objectPlayerDetailInfo1.SendMessage("SetEmpty");
		else
		{
			_objectPlayerDetailInfo1.SendMessage("SetInfo", _info._player1);
		}
		
		//유저2
		if(_info._player2 == null)
			_objectPlayerDetailInfo2.SendMessage("SetEmpty");
		else
		{
			_objectPlayerDetailInfo2.SendMessage("SetInfo", _info._player2);
		}
		//옵저버 권한이 있으면 엔트리 정보 요청
		if(ArenaObserverManager.IsObserverAuthority() && _windowState == ArenaTournamentMatchDetailInfoWindowState.ATMDIWS_LOBBY)
		{
			// OnCompleteEntryInfoList is the completion callback, so the observer button appears
			// only after the response arrives.
			WebServerModule.instance.Request(new ArenaTournamentEntryInfoListRequest(
					(ArenaTournamentMatchRoundType)_info._roundType,
                     _info._groupIndex,
				gameObject,
					OnCompleteEntryInfoList));			
		}
		else
		{
			_objectObserverButton.SetActive(false);
		}
	}
	
	//옵저버 버튼 표시를 위한 갱신
	private void RefreshObserverButton()
	{
		// This updates only a button that OnCompleteEntryInfoList has already shown.
		if(_objectObserverButton.activeInHierarchy)
			_objectObserverButton.SendMessage("SetButton", _matchInfo);
	}
	
	//엔트리 정보 요청 완료
	private void OnCompleteEntryInfoList()
	{
		_objectObserverButton.SetActive(true);
		_objectObserverButton.SendMessage("SetButton", _matchInfo);
	}

	/// <summary>
	/// The child views update first and SetInfo runs last, and SetInfo may send a new entry-info
	/// request.
	/// </summary>
	private void RefreshDetailInfo()
	{
		//그룹 리스트 갱신
		if(_objectGroupItemList.activeInHierarchy)
			_objectGroupItemList.SendMessage("RefreshItemList");
			
		//응원 현황 버튼 갱신
		if(_objectCheerStatusButton.activeInHierarchy)
			_objectCheerStatusButton.SendMessage("SetButton");
		//상위 윈도위도 갱신
		if(_objectOwnerWindow!=null)
		{
			if(_objectOwnerWindow.activeInHierarchy)
			{
				// This is sent only while the caller window is active, and SetOwnerWindow must
				// have supplied that window.
				_objectOwnerWindow.SendMessage("UpdateData");
			}
		}
		
		//전적 갱신
		SetInfo(_matchInfo );
	}
	
	//선수 정보화면 보기
	private void OpenPlayerInfo(uint _ownerIndex)
	{
		//로컬 유저라도 호출
		if(_ownerIndex == UserDataManager.UserData.GetUserIndex())
			gameObject.SendMessage("OpenMyInfoCard");
		else
			gameObject.SendMessage("ShowPlayerInfoCard", _ownerIndex);
	}
}
