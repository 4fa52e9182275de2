/// <summary>
/// Each member is the local text code of its word (read as (int); the line break joins a text and its condition, as 30000 does).
/// </summary>
public enum GameGlobalWordType
{
	GWT_LINEFEED = 30000
}
