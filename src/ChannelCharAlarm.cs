/// <summary>
/// CHAR_SYNTHETIS_PIECE is 0 and the members count up from it.
/// </summary>
public enum ChannelCharAlarm
{
	CHAR_SYNTHETIS_PIECE
}
