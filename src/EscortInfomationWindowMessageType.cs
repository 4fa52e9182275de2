/// <summary>
/// NONE is 0; the three EIM_ messages take 1 to 3.
/// </summary>
public enum EscortInfomationWindowMessageType
{
    NONE,
    EIM_INIT,
    EIM_TARGET_DIE,
    EIM_TARGET_HP_RECOVER_ALRAM
}
