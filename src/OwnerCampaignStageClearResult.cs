using UnityEngine;
using LitJson;


/// <summary>
/// Server result codes for a campaign stage clear request.
/// </summary>
enum OwnerCampaignStageClearResult : int
{
	OCSCR_XIGNCODE_ERROR = 1,	// Xign Code 에러 -> 게임 재시작 필요
}
