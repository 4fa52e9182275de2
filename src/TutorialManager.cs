/// <summary>
/// Tutorial group numbers sent to the tutorial buttons; they are TutorialNumber values.
/// </summary>
public static class TutorialManager
{
	public enum TutorialGroupType
	{
		TGT_DUEL_MODE_MAIN = (int)TutorialNumber.DuelMain,
		TGT_DUEL_MODE_DECKSETTING = (int)TutorialNumber.LobbyDeckSetting,
	}
}
