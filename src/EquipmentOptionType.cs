/// <summary>
/// NONE is 0; MAX is 10, one past the last option. ECT_MASTER_TOOL_CLOSE_SUB_OPTION is 10 too: the
/// closed slot of power grades 2, 5 and 8, which the upgrade window marks as the new option.
/// </summary>
public enum EquipmentOptionType
{
    NONE,
    EOT_SURPPORT,
    EOT_ATTACK_FIX,
    EOT_HEALTH_FIX,
    EOT_ATTACK_RATE,
    EOT_HEALTH_RATE,
    EOT_CRITICAL_RATE,
    EOT_CRITICALEFFECT_RATE,
    EOT_DAMAGE_REDUCE,
    EOT_DODGE_RATE,
    MAX,
    EOT_NONE = NONE,
    ECT_MASTER_TOOL_CLOSE_SUB_OPTION = 10
}
