/*
 * Shows the reward of the mission named by the festival entry's first magic value and lets the
 * player claim it once the mission is cleared. Opening the window runs SetData, which fills the
 * title, icon and count, then sets the claim button and status text from the mission's inventory
 * state. OnClickReward sends the claim to the web server, and OnRewardComplete switches the window
 * to its already-claimed text.
 */
using UnityEngine;

public class MissionClearRewardWindow : PackageWindowBase {

    [SerializeField]
    public PackageContainer _packageContainer;

    public UILabel _labelTitleLabel;
    public UILabel _labelRewardCount;
    public GameObject _objectRewardicon;
    public GameObject _objectRewardButton;
    public GameObject _objectDisableText;

    /// <summary>
    /// Set by SetData and read by OnClickReward; it stays null when the mission code is unknown.
    /// </summary>
    private MissionDataBasic _missionBasic = null;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetData(_basic);
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetData(_basic);
    }

    private void SetData(FestivalDataBasic _basic)
    {
        if (_packageContainer == null)
        {
            return;
        }

        _missionBasic = MissionData.GetMissionDataBasicByCode(_basic._magicValue1);

        if(_missionBasic == null)
        {
            return;
        }

        // The default view hides the claim button and shows the inactive text; only the CLEAR
        // state below changes that.
        _objectRewardButton.SetActive(false);
        _objectDisableText.SetActive(true);

        _labelTitleLabel.text = _missionBasic._name;
        _objectRewardicon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_missionBasic._rewardType1, _missionBasic._rewardCode1));
        // The count is formatted with group separators, for example 12000 becomes "12,000" under
        // an en-US culture, followed by local text 38.
        _labelRewardCount.text = string.Format("{0:n0}", _missionBasic._rewardCount1) + LocalTextData.GetLocalText(38);

        _objectDisableText.SendMessage("SetText", LocalTextData.GetLocalText((int)FixLocalIndex.FLD_FESTIVAL_INACTIVE));

        MissionInvenBasic inven = MissionManager.GetMissionBasicByCode(_missionBasic._code);
        if(inven == null)
        {
            // With no inventory entry the window keeps the inactive view.
            return;
        }

        // States other than these two keep the inactive text.
        switch (inven.GetMissionInvenState())
        {
            case MissionInvenState.MIS_GOTREWARD:
                _objectDisableText.SendMessage("SetText", LocalTextData.GetLocalText(1095));
                break;
            case MissionInvenState.MIS_CLEAR:
                _objectRewardButton.SetActive(true);
                _objectDisableText.SetActive(false);
                break;
        }
    }

    public void OnClickReward()
    {
        if(_missionBasic == null)
        {
            return;
        }

        MissionInvenBasic inven = MissionManager.GetMissionBasicByCode(_missionBasic._code);
        if(inven == null)
        {
            GameUtil.Log("Not Find MissionInvenBasic!!!");
            return;
        }

        // The mission is marked as rewarded locally right after the request is sent, without
        // waiting for OnRewardComplete.
        WebServerModule.instance.Request(new MissionRewardRequest(inven.GetMissionInvenIndex(), null, OnRewardComplete));

        inven.ReceiveReward();
    }

    private void OnRewardComplete()
    {
        // Returns the window to the claimed view that SetData shows for MIS_GOTREWARD.
        _objectRewardButton.SetActive(false);
        _objectDisableText.SetActive(true);

        _objectDisableText.SendMessage("SetText", LocalTextData.GetLocalText(1095));
    }
}
