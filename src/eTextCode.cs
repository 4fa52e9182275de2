/// <summary>
/// eText_None is 0 (no text: callers hide the label for it); each other member is the local text code of the
/// text it names.
/// </summary>
public enum eTextCode
{
	eText_None = 0,
	eText_MsgBox_ChangeExceptionGuildInfo = 1101,
	eText_Level = 1103,
	eText_Guild_Label_Master = 1104,
	eText_Guild_Label_SubMaster = 1106,
	eText_Guild_Button_CancelJoin = 1107,
	eText_Guild_RejectInvit = 1112
}
