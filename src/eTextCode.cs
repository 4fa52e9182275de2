/// <summary>
/// eText_None is 0 (no text: callers hide the label for it) and the members count up from it.
/// </summary>
public enum eTextCode
{
	eText_None,
	eText_MsgBox_ChangeExceptionGuildInfo,
	eText_Level,
	eText_Guild_Label_Master,
	eText_Guild_Label_SubMaster,
	eText_Guild_Button_CancelJoin,
	eText_Guild_RejectInvit
}
