/// <summary>
/// eText_MsgBox_ChangeExceptionGuildInfo is 0 and the members count up from it.
/// </summary>
public enum eTextCode
{
	eText_MsgBox_ChangeExceptionGuildInfo,
	eText_Level,
	eText_Guild_Label_Master,
	eText_Guild_Label_SubMaster,
	eText_None,
	eText_Guild_Button_CancelJoin,
	eText_Guild_RejectInvit
}
