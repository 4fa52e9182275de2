/// <summary>
/// Byte-backed: ETT_NORMAL is 0, the default, ETT_SIN 1 and ETT_COS 2.
/// </summary>
public enum EffectTimeType : byte
{
    ETT_NORMAL,
    ETT_SIN,
    ETT_COS
}
