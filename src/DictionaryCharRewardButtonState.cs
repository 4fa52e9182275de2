/// <summary>
/// Three states, 0 to 2; the REWARD_GET_ names are aliases, so REWARD_GET_COMPLETE is 2.
/// </summary>
public enum DictionaryCharRewardButtonState
{
    DCRBS_DISABLE,
    DCRBS_SUCCESS,
    DCRBS_GOT_REWARD,
    REWARD_GET_INACTIVE = DCRBS_DISABLE,
    REWARD_GET_POSSIBLE = DCRBS_SUCCESS,
    REWARD_GET_COMPLETE = DCRBS_GOT_REWARD
}
