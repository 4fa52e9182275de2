/// <summary>
/// A character's grow type as GrowType numbers it: CGT_AWAKEN (2, GT_AWAKEN) can awaken, and
/// CGT_STAT (3, GT_AWAKEN_COMPLETE) has the fifth skill slot open, as GrowEffectSkillTransmission
/// tests _growType != 3.
/// </summary>
public enum CharGrowType
{
	CGT_AWAKEN = (int)GrowType.GT_AWAKEN,
	CGT_STAT = (int)GrowType.GT_AWAKEN_COMPLETE
}
