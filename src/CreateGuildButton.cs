/*
 * Updates the guild-creation button from the player's level and gold, checked against the guild
 * rules in GuildInfoData. Below the required level, the button is disabled, the price row is
 * hidden and a lock message is shown. Otherwise the price and the player's gold are written out,
 * the price tint shows whether the gold is enough, and the row is re-sorted.
 */
using UnityEngine;

public class CreateGuildButton : MonoBehaviour {

    public GameObject _objectLockText;
    public UILabel _labelPriceGold;
    public UILabel _labelUserGold;
    public GameObject _objectSort;

    public Color _voidGoldTop;
    public Color _voidGoldBot;
    public Color _normalGoldTop;
    public Color _normalGoldBot;

    void UpdateGuildButton()
    {
        // The check is strict, so a player whose level equals _guildCreateLevel gets the enabled
        // branch.
        if (UserDataManager.UserData.GetLevel() < GuildInfoData.GetInfo()._guildCreateLevel)
        {
            _objectSort.SetActive(false);
            this.gameObject.SendMessage("SetButtonEnable", false);
            string strText = LocalTextData.GetLocalText(1151);
            // Every "@" in the localized text is replaced by the required level, so a required
            // level of 10 puts 10 in place of each marker.
            strText = strText.Replace("@", GuildInfoData.GetInfo()._guildCreateLevel.ToString());
            _objectLockText.SetActive(true);
            _objectLockText.SendMessage("SetText", strText);
        }
        else
        {
            _objectSort.SetActive(true);
            _objectLockText.SetActive(false);
            this.gameObject.SendMessage("SetButtonEnable", true);

            _labelPriceGold.text = string.Format("{0:n0}", GuildInfoData.GetInfo()._guildCreateGold);
            // Argument {1} is a localized caption and {0:n0} is the gold with group separators.
            // For example, 12345 gold reads "(caption 12,345)" in a culture that uses commas.
            _labelUserGold.text = string.Format("({1} {0:n0})", UserDataManager.UserData.GetGold(), LocalTextData.GetLocalText(222));

            // Equal gold counts as enough; only a price strictly above the player's gold gets the
            // void colours.
            if (GuildInfoData.GetInfo()._guildCreateGold > UserDataManager.UserData.GetGold())
            {
                _labelPriceGold.gradientTop = _voidGoldTop;
                _labelPriceGold.gradientBottom = _voidGoldBot;
            }
            else
            {
                _labelPriceGold.gradientTop = _normalGoldTop;
                _labelPriceGold.gradientBottom = _normalGoldBot;
            }
             // Sort is sent last, after both labels hold their new text.
             _objectSort.SendMessage("Sort");
        }
    }
}
