using UnityEngine;
/// <summary>
/// Button showing how many cheers were made out of the total cheerable groups and finals, plus a
/// reward-available marker.
/// </summary>
public class ArenaTournamentCheerStatusButton : MonoBehaviour
{
	public GameObject	_objectCheerStatusWindow;	//응원현황 윈도우
	public GameObject	_objectCheerStatus;			//응원현황 갯수 표시 텍스트
	public GameObject	_objectIssue;				//보상 이슈
		
	//버튼 초기화
	private void SetButton()
	{
		if(_objectCheerStatus != null)
		{
			//토너먼트 응원 전체 리스트 줌
			int max = ArenaTournamentData.GetMaxCheerGroupCount()+ ArenaTournamentData.GetMaxCheerFinalCount();
			//현재 응원이 몇개인지 구함
			int current = ArenaTournamentManager.GetCurrentCheerCount();
			//전체 응원 갯수와 자신이 응원한 갯수 표시
			_objectCheerStatus.SendMessage("SetText",  string.Format("{0}/{1}", current, max));
			// Re-sorts the button layout after the count text changes width.
			gameObject.SendMessage("Sort");
		}
		SetIssue();
	}
	
	//보상 이슈 등록
	private void SetIssue()
	{
		//응원 보상 획득이 가능한지 체크
		_objectIssue.SetActive(ArenaTournamentManager.IsCheerPossible() || ArenaTournamentManager.IsCheerCompleteGetReward());
	}
	
	//응원 현황 버튼 클릭
	public void OnClickCheerStatus()
	{
		_objectCheerStatusWindow.SetActive(true);
		_objectCheerStatusWindow.SendMessage("SetData");
	}
}
