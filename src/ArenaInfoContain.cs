/*
 * Arena lobby panel. Awake hides every phase icon. When arena user info or date data arrives, the
 * panel tells the tier description object to show the owner's tier and refreshes the active phase
 * icons. Buttons open the reward, ranking and practice windows. A battle-start message checks
 * inventory capacity before opening the matching window and starting matching.
 */
using UnityEngine;

public class ArenaInfoContain : MonoBehaviour
{
    public GameObject _objectRankingWindow;//ranking
    public GameObject _objectMessageBox;
    public GameObject _objectRewardWindow;//arenabattlererewardinfo

	public GameObject _objectMachingWindow;//matchingmode - 매칭대기열상태일때활성화
    public GameObject _objectAiModeModal; //ai연습상대박스

	public GameObject[] _objectPhaseIcon;
	public GameObject _objectBattleRimitTimer;//경기시간제한타이머
	
	public GameObject _objectRewardRemainTimer;//보상남은시간타이머
	
	public GameObject _objectUserRankInfo;//티어설명
	
	public float _phaseIconDistance = 70.0f;
	void Awake()
	{
		for( int i = 0, count = _objectPhaseIcon.Length; i < count; ++i )
		{
			_objectPhaseIcon[i].SetActive( false );
		}
	}
	
	void SetArenaUserInfo()
	{
		_objectUserRankInfo.SendMessage( "SetOwnerArenaTier" );
		
		UpdatePhaseIcon();
	}
	
    void OnCompleteDateRequest()
    {
		UpdatePhaseIcon();
    }
	
	void UpdatePhaseIcon()
	{
		for( int i = 0; i < _objectPhaseIcon.Length; ++i )
		{
			// Only icons that something else has activated since Awake receive the refresh
			// message.
			if( _objectPhaseIcon[i].activeSelf )
			{
				_objectPhaseIcon[i].SendMessage( "UpdatePhaseIcon" );
			}
		}
	}

	public void OnClickShowRewardInfo()
    {
        _objectRewardWindow.SetActive( true );
    }
    public void OnClickShowRanking()
    {
		_objectRankingWindow.SetActive( true );
	}

	public void OnClickTraining()
    {
        //1. 박스활성화.
        _objectAiModeModal.SetActive(true);
    }
    //--------------------------------------
    //      콜백 
    void OnStartBattleReady(){
		GameUtil.Log( "ArenaInfoContain.cs [ OnStartBattleReady ]" );
		// When the inventory check manager is present and refuses battle start, matching is not
		// opened; without the manager, the check is skipped.
		if( InventoryMaxCheckManager.instance )
		{
			if( !InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() )
			{	
				return;
			}
		}
        _objectMachingWindow.SetActive(true);
        _objectMachingWindow.SendMessage( "StartArenaMatching" );
	}	
	
	void OnCancelMaching()
	{
		GameUtil.Log( "ArenaInfoContain.cs [ OnCancelMaching ]" );
		_objectMachingWindow.SetActive( false );
	}
}
