/// <summary>
/// DHT_DEFENSE is 0, the default tab value; DHT_ATTACK is 1.
/// </summary>
public enum DuelHistoryTab
{
    DHT_DEFENSE,
    DHT_ATTACK
}
