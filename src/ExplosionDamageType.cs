/// <summary>
/// EDT_NORMAL is 0 and so the default; the two ignore kinds take 1 and 2.
/// </summary>
public enum ExplosionDamageType
{
    EDT_NORMAL,
    EDT_STAT_IGNORE,
    EDT_PROTECT_IGNORE
}
