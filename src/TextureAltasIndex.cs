/// <summary>
/// Message box commands named after the battle atlas; the battle box sends no command.
/// </summary>
public static class TextureAltasIndex
{
	public const MsgCommandType BATTLE_INDEX = MsgCommandType.MCT_NONE;
}
