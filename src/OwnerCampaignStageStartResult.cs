using UnityEngine;
using LitJson;


/// <summary>
/// Server result codes for a campaign stage start request.
/// </summary>
enum OwnerCampaignStageStartResult : int
{
	BE_NOT_ENOUGH = 1,		// 전투력보다 낮은 유저가 있음(추천할 놈없음)
	BE_USE_RESULT = 2,		// 이미 진행중이야(결과처리 필요)
	DUMMY_NONE_GOLD = 3,	// 더미 유저 골드셋팅 에러
	DUMMY_NONE_CODE = 4,	// 더미 유저 캐릭터 코드 에러
	FRIEND_LIMIT_USE_SECONDS = 5, // 오늘 3번 이상 협력자 모드 플레이
	FRIEND_NONE_USER = 6,
	FRIEND_LEADER_CHANGE = 7,	// 3시간내에 협력자 변경
}
