/*
 * Fills the guild-war tab of a player info view through a chain of callbacks. SelectWindow hides
 * the panels, stores the player data and requests user data if needed. The guild is then looked up
 * in GuildManager and fetched when absent, and the guild-war deck list is fetched when its sync
 * check asks for it. The last step shows the deck, the title and the guild panel before hiding the
 * loading object. All steps read the one stored _gamePlayerInfoBasic.
 */
using UnityEngine;

public class PlayerUserInfoGuildWarContain : MonoBehaviour
{
    #region UI_MEMBER
    public GameObject _objectDefaultLoading;
    public GameObject _objectPlayerDeck;
    public GameObject _objectBackground;
    public GameObject _objectUserTitleSort;
    public GameObject _objectGuild;
    public GameObject _objectEmpty;
    public UILabel _labelUserName;
    public UILabel _labelUserLevel;

    #endregion

    #region DATA_MEMBER
    GamePlayerInfoCardBasic _gamePlayerInfoBasic;
    #endregion

    private void DisableObject()
    {
        _objectDefaultLoading.SetActive(false);
        _objectBackground.SetActive(false);
        _objectPlayerDeck.SetActive(false);
        _objectUserTitleSort.SetActive(false);
        _objectGuild.SetActive(false);
        _objectEmpty.SetActive(false);
    }

    private void SelectWindow(GamePlayerInfoCardBasic _basic)
    {
        DisableObject();

        _gamePlayerInfoBasic = _basic;

        if (_gamePlayerInfoBasic.IsSync())
        {
            _objectDefaultLoading.SetActive(true);

            // A user index of 0 stops the chain here, with the loading object still shown.
            if (_gamePlayerInfoBasic.GetUserIndex() == 0)
                return;

            WebServerModule.instance.Request(new OtherUserDataRequest(_gamePlayerInfoBasic.GetUserIndex(), OnComplteUserDataRequest));
        }
        else
        {
            OnComplteUserDataRequest();
        }
    }

    private void OnComplteUserDataRequest()
    {
        // A guild index of 0 skips the guild lookup, and the chain goes straight to the deck step.
        if (0 != _gamePlayerInfoBasic.GetPlayerGuildIndex())
        {
            GuildHomeBasic _guildBasic = GuildManager.GetGuildHomeByIndex(_gamePlayerInfoBasic.GetPlayerGuildIndex());
            if (_guildBasic == null)
            {
                _objectDefaultLoading.SetActive(true);

                // On a miss, a placeholder with empty strings is inserted into GuildManager and
                // then sent with the GuildInfoRequest. SetGuildInfo reads the guild back by the
                // same index, and a later open for the same guild finds this entry and skips the
                // request.
                _guildBasic = new GuildHomeBasic(_gamePlayerInfoBasic.GetPlayerGuildIndex(), string.Empty, string.Empty, string.Empty, 0, 0, 1, 0);
                GuildManager.InsertGuildHome(_guildBasic, false);
                WebServerModule.instance.Request(new GuildInfoRequest(new ShowGuildInfoData(_guildBasic, null, false), OnCompleteGuildInfoRequest));
            }
            else
            {
                OnCompleteGuildInfoRequest();
            }
        }
        else
        {
            OnCompleteGuildInfoRequest();
        }
    }

    private void OnCompleteGuildInfoRequest()
    {
        // IsNotChangeLevel true ends the chain with no deck request and no display.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        if (_gamePlayerInfoBasic.IsBattleDeckSync(GamePlayerInfoUITab.GPIUT_GUILDWAR) == true)
        {
            _objectDefaultLoading.SetActive(true);
            WebServerModule.instance.Request(new GuildwarDeckListRequest(_gamePlayerInfoBasic.GetUserIndex(), OnCompleteDeckListRequest));
        }
        else
        {
            OnCompleteDeckListRequest();
        }
    }

    private void OnCompleteDeckListRequest()
    {
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        _objectPlayerDeck.SetActive(true);
        _objectPlayerDeck.SendMessage("SetPlayerDeck", _gamePlayerInfoBasic);
        _objectPlayerDeck.SendMessage("SetDeckInfo", GamePlayerInfoUITab.GPIUT_GUILDWAR);

        SetTitle();
        SetGuildInfo();
        _objectDefaultLoading.SetActive(false);
    }

    private void SetTitle()
    {
        _objectUserTitleSort.SetActive(true);
        _labelUserName.text = _gamePlayerInfoBasic.GetPlayerName();
        _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _gamePlayerInfoBasic.GetPlayerLevel());
        _objectUserTitleSort.SendMessage("Sort");
        _objectBackground.SetActive(true);
        _objectBackground.SendMessage("ChangeSpriteByPath", MissionData.GetPlayerInfoModeDeckBackgroundPath(GamePlayerInfoUITab.GPIUT_GUILDWAR));
    }

    private void SetGuildInfo()
    {
        // The empty panel needs both a zero mark index and a null or empty guild name; either one
        // alone still leads to the GuildManager lookup.
        if (_gamePlayerInfoBasic.GetPlayerGuildMarkIndex() == 0 && string.IsNullOrEmpty(_gamePlayerInfoBasic.GetPlayerGuildName()) == true)
        {
            _objectEmpty.SetActive(true);
        }
        else
        {
            GuildHomeBasic _guildBasic = GuildManager.GetGuildHomeByIndex(_gamePlayerInfoBasic.GetPlayerGuildIndex());

            // A guild missing from GuildManager also shows the empty panel instead of the guild
            // panel.
            if (_guildBasic != null)
            {
                _objectGuild.SetActive(true);
                _objectGuild.SendMessage("SetGuildName", _guildBasic.GetName());
                // The guild level uses the same localized prefix as the player level, followed by
                // the level number.
                _objectGuild.SendMessage("SetGuildLevel", string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _guildBasic.GetLevel().ToString()));
                _objectGuild.SendMessage("SetInfo", _guildBasic.GetMark());
                _objectGuild.SendMessage("SetMarkLine", _guildBasic.GetLevel());
            }
            else
            {
                _objectEmpty.SetActive(true);
            }
        }
    }
}
