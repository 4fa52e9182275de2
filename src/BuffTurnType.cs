/// <summary>
/// BTT_NOW is 0, the _turn of a buff that acts at once (BuffParent.Start); BTT_ATTACK1 is 1, the
/// turn type ticked on the acting character's attack (GameManager.UpdateBuff) and the buff type
/// BuffCopy copies.
/// </summary>
public enum BuffTurnType
{
	BTT_NOW,
	BTT_ATTACK1
}
