/// <summary>
/// Buff kinds of a BuffBasic (buff 1, debuff 2, as the battle's buff icons and reflection read
/// _type), and the resource type of the campaign exp booster;
/// 3 is the experience buff, as GetBuffCount(3) and GetEventCountByEventType(3, 1) count it beside
/// the same lines.
/// </summary>
public static class BuffType
{
	public const int BT_BUFF = 1;
	public const int BUFF = 1;
	public const int BT_DEBFF = 2;
	public const int DEBUFF = 2;
	public const int BFT_EVENTBOOSTER_CAMPAIGN_BUFF = 3;
}
