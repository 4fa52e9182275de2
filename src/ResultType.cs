/// <summary>
/// Battle results: the win results take the winning team's TeamType number, blue 1 and red 2.
/// </summary>
public enum ResultType
{
	RESULT_NONE = 0,
	RT_NONE = 0,
	RESULT_BLUE_WIN = 1,
	RESULT_RED_WIN = 2,
	RESULT_GAME_END = 3,
	RESULT_WAVE_END = 4,
	RS_USED_NCCOUPON = 5
}
