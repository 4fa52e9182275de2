using UnityEngine;

/// <summary>
/// Controls whether a scout tab is always shown or only shown during events.
/// </summary>
public enum ScoutTabButtonState : int
{
	STBS_ALWAYS 		= 0,	// 탭 항상 보이기
	STBS_EVENT_OPEN 	= 1,	// 이벤트 오픈 시 노출
}
