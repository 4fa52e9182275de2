/*
 * Shows help text for the current battle ready state in _labelHelp. ChangeStateByHelp maps each
 * state to a localized text; the character change states build a deck count and cost summary
 * instead. Awake caches the owner play data and the deck character limit, so both keep the values
 * read at Awake.
 */
using UnityEngine;

public class BattleReadyExtendStateTip : MonoBehaviour
{
    public GameObject _objectBattleReadyTip;

    public UILabel _labelHelp;

    public string _bbCurrent = string.Empty;
    public string _bbLimit = string.Empty;
    private string _bbEnd = "[-]";
    private BattlePlayData _ownerBattlePlayData;
    private System.Text.StringBuilder _sb = new System.Text.StringBuilder();
    private int _maxLimitCharCount;

    void Awake()
    {
        _ownerBattlePlayData = BattlePlayManager.GetOwnerPlayData();
        _maxLimitCharCount = BattlePlayManager.GetMaxDeckCharCountLimit();
    }

    private void ChangeStateByHelp(BattleReadyState _state)
    {
        switch(_state)
        {
        case BattleReadyState.BRS_CHAR_CHANGE:
        case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
        case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
            ChangeCostHelp();
            break;
        case BattleReadyState.BRS_CHAR_SEQUENCE:
                _labelHelp.text = LocalTextData.GetLocalText(386);
                break;
        case BattleReadyState.BRS_SET_EFFECT:
            _labelHelp.text = LocalTextData.GetLocalText(387);
            break;
        case BattleReadyState.BRS_FRIEND_CHANGE:
        case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
            _labelHelp.text = LocalTextData.GetLocalText(388);
            break;
        case BattleReadyState.BRS_CUSTOM_BATCH_SELECT:
            _labelHelp.text = LocalTextData.GetLocalText(390);
            break;
        // Battle start clears the text; states not listed leave the previous text.
        case BattleReadyState.BRS_BATTLE_START:
            _labelHelp.text = string.Empty;
            break;
        }
    }

    private void ChangeCostHelp()
    {
        // Reuses one builder across calls by resetting its length.
        _sb.Length = 0;
        if(BattlePlayManager.IsWorldBossOrTraing() == true)
        {
            _sb.Append(LocalTextData.GetLocalText(2765));
        }
        else
        {
            // Writes the count and then the cost as current/limit, for example 4/5 and 30/40, with
            // the current value wrapped in _bbCurrent and the limit in _bbLimit, each closed by
            // the end tag.
            _sb.Append(LocalTextData.GetLocalText(385)).Append(" ").Append(_bbCurrent).Append(_ownerBattlePlayData.GetDeckCharDataCount(true)).Append(_bbEnd).Append(_bbLimit).Append("/").Append(_maxLimitCharCount).Append(_bbEnd);
            _sb.Append(" ").Append(LocalTextData.GetLocalText(389)).Append(" ").Append(_bbCurrent).Append(_ownerBattlePlayData.GetDeckCost()).Append(_bbEnd).Append(_bbLimit).Append("/").Append(UserDataManager.UserData.GetMaxDeckCost()).Append(_bbEnd);
        }
        
        _labelHelp.text = _sb.ToString();
    }
}
