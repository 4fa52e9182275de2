/// <summary>
/// DCRBS_DISABLE is 0 and so the default button state.
/// </summary>
public enum DictionaryCharRewardButtonState
{
    DCRBS_DISABLE,
    DCRBS_SUCCESS,
    DCRBS_GOT_REWARD
}
