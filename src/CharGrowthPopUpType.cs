/// <summary>
/// The growth window types (GrowthWindowType) that CharInvenManager.CheckCollectionUpdate's callers pass: a level up's 0
/// (InvenBasic), an evolution's 2 (CharGrowthUpRequest), and the skill growths' skill up 1 and skill transmission 6, which
/// share one case.
/// </summary>
public enum CharGrowthPopUpType
{
	GPT_EVOLUTION = 2,
	GPT_LEVEL_UP = 0,
	GPT_LEVEL_UP_ALL = 1,
	GPT_LEVEL_UP_ARENA = 6
}
