/*
 * Draws one row of a levelup package reward list and forwards claim clicks. SetData is the entry
 * point: it stores the row data, fills the reward name, icon and count through SetRewardItem, and
 * toggles the complete, level-lock, button and free/cash markers from the row's button state and
 * type. SetOwner records the window that should receive claims. OnClickGetReward either warns that
 * the package must be bought first or sends OnGetReward with this row's data to that owner.
 */
using UnityEngine;

public class LevelupPackageListGridItem : MonoBehaviour {

    public GameObject _objectRewardName;
    public GameObject _objectRewardIcon;
    public GameObject _objectRewardCount;
    public GameObject _obejctGetCompleteIcon;
    public GameObject _objectComplete;
    public GameObject _objectRequireLevel;
    public GameObject _objectButton;
    public GameObject _objectGetFreeText;
    public GameObject _objectGetCashText;

    private LevelupGridItemBasic _gridItemBasic   = null;
    /// <summary>
    /// Receives OnGetReward; when it is null, clicks on claimable rows do nothing.
    /// </summary>
    private GameObject _objectOwner = null;

    public void OnClickGetReward()
    {
        // Requires SetData to have run first, since _gridItemBasic is read without a null check.
        if(_gridItemBasic._buttonState == LevelupPackageRewardButtonState.LPRBS_REQUIRE_PURCHASE)
        {
            if(FindObjectManager.instance != null)
            {
                // Rows that still need the package purchase show a single-OK message instead of
                // claiming.
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_PACKAGE_GET_REWARD_NOT_YET),
                                                                            null,
                                                                            MsgBoxType.MSG_SHADOW_OK,
                                                                            0,
                                                                            MsgCommandType.MCT_NONE,
                                                                            string.Empty,
                                                                            string.Empty,
                                                                            "GUI1*textbar_char1"));
            }
        }
        else
        {
            if(_objectOwner != null)
            {
                // Every state other than require-purchase is forwarded; the owner decides what
                // happens next.
                _objectOwner.SendMessage("OnGetReward", _gridItemBasic);
            }
        }
    }

    public void SetOwner(GameObject _ownerWindow)
    {
        _objectOwner = _ownerWindow;
    }

    public void SetData(LevelupGridItemBasic _basic)
    {
        if(_basic == null)
        {
            // A null row keeps whatever data and visuals were shown before.
            return;
        }

        _gridItemBasic = _basic;

        SetRewardItem();

        // The complete overlay and its icon both appear only for the COMPLETE state.
        _objectComplete.SetActive(_basic._buttonState == LevelupPackageRewardButtonState.LPRBS_COMPLETE);
        _obejctGetCompleteIcon.SetActive(_basic._buttonState == LevelupPackageRewardButtonState.LPRBS_COMPLETE);
        _objectRequireLevel.SetActive(_basic._buttonState == LevelupPackageRewardButtonState.LPRBS_LIMIT_LEVEL);

        if(_basic._buttonState == LevelupPackageRewardButtonState.LPRBS_LIMIT_LEVEL)
        {
            _objectRequireLevel.SetActive(true);
            // The "@" in the localised text becomes the required level; for example, 30 gives that
            // text with 30 in place of the marker.
            _objectRequireLevel.SendMessage("SetText", LocalTextData.GetLocalText((int)FixLocalIndex.FLD_FESTIVAL_SYSTEM_REQUIRE_LEVEL).Replace("@", _basic._requireLevel.ToString()));
        }
        else
        {
            _objectRequireLevel.SetActive(false);
        }

        // The claim button is hidden for level-locked and already-completed rows and shown for
        // every other state.
        _objectButton.SetActive(_basic._buttonState != LevelupPackageRewardButtonState.LPRBS_LIMIT_LEVEL &&
                                _basic._buttonState != LevelupPackageRewardButtonState.LPRBS_COMPLETE);

        // The free and cash labels are mutually exclusive by button type; any other type shows
        // neither.
        _objectGetFreeText.SetActive(_basic._buttonType == LevelupPackageRewardButtonType.LPRBT_FREE);
        _objectGetCashText.SetActive(_basic._buttonType == LevelupPackageRewardButtonType.LPRBT_CASH);
    }

    private void SetRewardItem()
    {
        string uiPath = string.Empty;

        // The reward type is narrowed to a byte before becoming an ElementType, so only its low
        // byte picks the case.
        switch ((ElementType)(byte)_gridItemBasic._rewardType)
        {
            case ElementType.ET_RANDOM_BOX:
                {
                    RandomBoxBasic basic = RandomBoxData.GetRandomBoxBasic(_gridItemBasic._rewardCode);
                    if(basic != null)
                    {
                        // Random boxes use the box's own image path, and the count text replaces
                        // "@" with the reward count.
                        uiPath = basic._imageObjectExtend;
                        _objectRewardCount.SendMessage("SetText", LocalTextData.GetLocalText((int)FixLocalIndex.FLD_OBTAIN_ITEM_COUNT).Replace("@", _gridItemBasic._rewardCount.ToString()));
                    }
                }
                break;
            case ElementType.ET_RESOURCES:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_HONORPOINT:
                {
                    // These resource kinds share a single icon lookup by type and code.
                    uiPath = ElementResourceData.GetElementResourceIconPath(_gridItemBasic._rewardType, _gridItemBasic._rewardCode);
                    _objectRewardCount.SendMessage("SetText", LocalTextData.GetLocalText((int)FixLocalIndex.FLD_OBTAIN_ITEM_COUNT).Replace("@", _gridItemBasic._rewardCount.ToString()));
                }
                break;
            case ElementType.ET_CHAR:
                {
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode(_gridItemBasic._rewardCode);
                    if (charBasic != null)
                    {
                        // Characters use the icon of design 0, and the count is always shown as 1
                        // regardless of _rewardCount.
                        uiPath = charBasic.GetCharDesignBasic(0)._uiIconImageName;
                        _objectRewardCount.SendMessage("SetText", LocalTextData.GetLocalText((int)FixLocalIndex.FLD_OBTAIN_ITEM_COUNT).Replace("@", "1"));
                    }
                }
                break;
            default:
                {
                    // Unhandled types leave uiPath empty and keep the previous count text.
                    GameUtil.Log("해당 타입에 대한 보상 셋팅이 추가로 필요. = " + _gridItemBasic._rewardType);
                }
                break;
        }

        // The name and icon are always sent, even when the lookup above found nothing and the path
        // is empty.
        _objectRewardName.SendMessage("SetText", _gridItemBasic._rewardItemName);
        _objectRewardIcon.SendMessage("ChangeSpriteByPath", uiPath);
    }
}
