/// <summary>
/// The duel window's tutorial groups: TutorialNumber values, as the new star duel's TutorialManager.TutorialGroupType.
/// </summary>
public enum GroupNumberType
{
	GNT_DUEL_START = (int)TutorialNumber.DuelMain,
	GNT_DUEL_DECK_SETTING = (int)TutorialNumber.LobbyDeckSetting
}
