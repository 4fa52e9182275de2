/*
 * Opens the arena tournament top-ranking window and asks the server for rankings when needed. When
 * a new phase ranking exists, a click saves the ranking index to PlayerPrefs for the current user,
 * hides the new icon and sends a request. An already synced ranking opens the window directly;
 * otherwise a request is sent. The request callback and the direct path both use
 * OnCompleteArenaRankingList, which looks up the window by name once and caches it.
 */
using UnityEngine;

public class ArenaPhaseRankingButton : MonoBehaviour
{
	public GameObject _objectNewIcon = null;

	private GameObject _objectTopRankingWindow = null;

	private string _stringTopRankingWindow = string.Empty;

	public ArenaPhaseRankingButton()
	{
		// The name used to find the ranking window through FindObjectManager.
		_stringTopRankingWindow = "TopRankingWindow - Modal";
	}

	public void OnClickRanking()
	{
		// 새로운 데이터 갱신 버튼
		if ( ArenaManager.IsNewPhaseRanking() == true)
		{
			// 랭킹 인덱스 저장
			SaveRankingIndex();
			// 아이콘 끄고
			SetIcon(false);
			// 서버에 요청
			RequestRanking();
		}
		// 현재 동기화 되있는지?
		else if ( ArenaManager.IsRankingSync() == true ) 
		{
			// 랭킹 윈도우 열기 호출
			OnCompleteArenaRankingList();
		}
		// 서버에 요청
		else
		{
			RequestRanking();
		}
	}

	private void SaveRankingIndex()
	{
		// The key ends with the user index, so each account on the device keeps its own saved
		// index, stored as a string.
		PlayerPrefs.SetString("_arenaPhaseRanking" + UserDataManager.UserData.GetUserIndex(), ArenaManager.GetPhaseRankingIndex().ToString());
		PlayerPrefs.Save();
		
		GameUtil.LogWarning("IsNewPhaseRanking::SaveData :" + ArenaManager.GetPhaseRankingIndex().ToString());
	}

	private void RequestRanking()
	{
		// Season info for the tournament ranking type is cleared before the new list is requested.
		ModeTopRankingManager.ClearTargetSeasonInfo(3, ModeTopRankingManager.SeasonListTopNumber(TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT));

		// 아레나 랭킹을 요청합니다.
		WebServerModule.instance.Request(new ArenaRankingListRequest(0,
			new WebRequestBasic.RequestCompleteDelegate(OnCompleteArenaRankingList)));
	}

	// 랭킹 윈도우 열기
	private void OnCompleteArenaRankingList()
	{
		if ( _objectTopRankingWindow == null )
		{
			// The window is looked up once and then reused on later clicks.
			_objectTopRankingWindow = FindObjectManager.instance.GetObject(_stringTopRankingWindow);
		}

		_objectTopRankingWindow.SetActive(true);
		_objectTopRankingWindow.SendMessage("OpenTopRankingWindow", TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT);
	}

	// 신규 정보여부 아이콘 활성화
	private void SetIcon(bool _isNew)
	{
		_objectNewIcon.SetActive(_isNew);
	}
}
