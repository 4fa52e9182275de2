/*
 * Fills the duel tab of a player info view as a chain of steps. SelectWindow hides every panel and
 * stores the player data. User data and the duel deck list are each requested only when the data's
 * sync checks ask for them; otherwise each step calls the next one directly. The last step shows
 * the deck, the name and level title and the three duel panels, then hides the loading object.
 * Every step reads the one stored _gamePlayerInfoBasic, so SelectWindow has to run first.
 */
using UnityEngine;

public class PlayerUserInfoDuelContain : MonoBehaviour
{
    #region UI_MEMBER
    public GameObject _objectDefaultLoading;
    public GameObject _objectPlayerDeck;
    public GameObject _objectBackground;
    public GameObject _objectUserTitleSort;
    public UILabel _labelUserName;
    public UILabel _labelUserLevel;
    public GameObject _objectDuel;
    public GameObject _objectWeekDuel;
    public GameObject _objectEndTopDuel;

    #endregion

    #region DATA_MEMBER
    private GamePlayerInfoCardBasic _gamePlayerInfoBasic;
    #endregion

    private void DisableObject()
    {
        _objectDefaultLoading.SetActive(false);
        _objectBackground.SetActive(false);
        _objectPlayerDeck.SetActive(false);
        _objectUserTitleSort.SetActive(false);
        _objectDuel.SetActive(false);
        _objectWeekDuel.SetActive(false);
        _objectEndTopDuel.SetActive(false);
    }

    private void SelectWindow(GamePlayerInfoCardBasic _basic)
    {
        DisableObject();

        _gamePlayerInfoBasic = _basic;

        if (_gamePlayerInfoBasic.IsSync())
        {
            _objectDefaultLoading.SetActive(true);

            // With a user index of 0 no request is made, so the loading object stays shown and the
            // chain ends here.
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
        // When LoadingManager.IsNotChangeLevel() is true the chain stops: no further request, and
        // the loading object is left as it was.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        if (_gamePlayerInfoBasic.IsBattleDeckSync(GamePlayerInfoUITab.GPIUT_DUEL) == true)
        {
            _objectDefaultLoading.SetActive(true);
            WebServerModule.instance.Request(new OtherUserDuelDeckList(_gamePlayerInfoBasic.GetUserIndex(), OnCompleteDeckListRequest));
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
        // The deck object gets the player data before the tab, both by name through SendMessage.
        _objectPlayerDeck.SendMessage("SetDeckInfo", GamePlayerInfoUITab.GPIUT_DUEL);

        SetTitle();
        SetDuelInfo();
        _objectDefaultLoading.SetActive(false);
    }

    private void SetTitle()
    {
        _objectUserTitleSort.SetActive(true);
        _labelUserName.text = _gamePlayerInfoBasic.GetPlayerName();
        // The level label is the localized prefix followed directly by the level, so level 35
        // reads as the prefix then "35", with no space.
        _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _gamePlayerInfoBasic.GetPlayerLevel());
        _objectUserTitleSort.SendMessage("Sort");
        _objectBackground.SetActive(true);
        _objectBackground.SendMessage("ChangeSpriteByPath", MissionData.GetPlayerInfoModeDeckBackgroundPath(GamePlayerInfoUITab.GPIUT_DUEL));
    }

    private void SetDuelInfo()
    {
        _objectDuel.SetActive(true);
        _objectDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerDuelRank());
        _objectDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerDuelRating());
        _objectDuel.SendMessage("SetCurrentTierIcon");

        _objectWeekDuel.SetActive(true);

        // A weekly rating of 0 marks the weekly panel empty instead of showing its rank and tier;
        // the current duel panel above is always filled.
        if (0 != _gamePlayerInfoBasic.GetPlayerWeekDuelRating())
        {
            _objectWeekDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerWeekDuelRank());
            _objectWeekDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerWeekDuelRating());
            _objectWeekDuel.SendMessage("SetCurrentTierIcon");
        }
        else
        {
            _objectWeekDuel.SendMessage("SetEmpty");
        }

        _objectEndTopDuel.SetActive(true);

        if (0 != _gamePlayerInfoBasic.GetPlayerEndTopDuelRating())
        {
            _objectEndTopDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerEndTopDuelRank());
            _objectEndTopDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerEndTopDuelRating());
            // The end-top panel uses SetTierIcon where the other two panels use
            // SetCurrentTierIcon.
            _objectEndTopDuel.SendMessage("SetTierIcon");
        }
        else
        {
            _objectEndTopDuel.SendMessage("SetEmpty");
        }
    }
}
