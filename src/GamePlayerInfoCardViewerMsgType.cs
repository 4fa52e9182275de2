/*
 * Tells OnMsgOk which dialog answer to act on: none or guild invite.
 */
using LitJson;
using UnityEngine;


enum GamePlayerInfoCardViewerMsgType
{
	GPICVMT_NONE = 0,
	GPICVMT_INVITE = 1,
}
