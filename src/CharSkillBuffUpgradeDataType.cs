/// <summary>
/// Values run 0 to 5 in declaration order; the five later names are aliases, such as BuffDiscover
/// at 4.
/// </summary>
public enum CharSkillBuffUpgradeDataType
{
    CSBUDT_NONE,
    CSBUDT_UPGRADE,
    CSBUDT_UPGRADE_EXTEND,
    CSBUDT_NEW,
    CSBUDT_LOCK,
    CSBUDT_NEW_UPGRADE,
    None = CSBUDT_NONE,
    AttackUpBuffUp = CSBUDT_UPGRADE,
    BuffChange = CSBUDT_UPGRADE_EXTEND,
    BuffDiscover = CSBUDT_LOCK,
    BuffDiscoverOpenSlot = CSBUDT_NEW
}
