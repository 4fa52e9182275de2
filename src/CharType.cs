/// <summary>
/// Byte-backed codes from 1; CT_MAX is 5 and CT_BOSS follows it at 6.
/// </summary>
public enum CharType : byte
{
    CT_ATTACK = 1,
    CT_DEFENSE,
    CT_MAGIC,
    CT_RECOVERY,
    CT_MAX,
    CT_BOSS
}
