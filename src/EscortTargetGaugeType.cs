/// <summary>
/// Gauge stages 0 to 2: ready, battle and result, in declaration order.
/// </summary>
public enum EscortTargetGaugeType
{
    ETGT_READY,
    ETGT_BATTLE,
    ETGT_RESULT
}
