/*
 * Fills the new-star duel tab of a player info view as a chain of steps. SelectWindow hides the
 * panels and stores the player data. User data and the new-star duel deck list are requested only
 * when the data's sync checks ask for them; otherwise each step calls the next one directly. The
 * last step shows the deck, the name and level title and the current, weekly and end-top panels,
 * then hides the loading object. Every step reads the one stored _gamePlayerInfoBasic, so
 * SelectWindow has to run first.
 */
using UnityEngine;

public class PlayerUserInfoNewStarDuelContain : MonoBehaviour
{
    #region UI_MEMBER
    public GameObject _objectDefaultLoading;
    public GameObject _objectPlayerDeck;
    public GameObject _objectBackground;
    public GameObject _objectUserTitleSort;
    public GameObject _objectNewStarDuel;
    public GameObject _objectWeekNewStarDuel;
    public GameObject _objectEndTopNewStarDuel;
    public UILabel _labelUserName;
    public UILabel _labelUserLevel;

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
        _objectNewStarDuel.SetActive(false);
    }

    private void SelectWindow(GamePlayerInfoCardBasic _basic)
    {
        DisableObject();

        _gamePlayerInfoBasic = _basic;

        if (_gamePlayerInfoBasic.IsSync())
        {
            _objectDefaultLoading.SetActive(true);

            // A user index of 0 stops the chain here, with the loading object still shown and no
            // request sent.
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
        // IsNotChangeLevel true ends the chain before any deck request or display.
        if (LoadingManager.IsNotChangeLevel() == true)
            return;

        if (_gamePlayerInfoBasic.IsBattleDeckSync(GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL) == true)
        {
            _objectDefaultLoading.SetActive(true);
            WebServerModule.instance.Request(new OtherUserNewStarDuelDeckListRequest(_gamePlayerInfoBasic.GetUserIndex(), OnCompleteDeckListRequest));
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
        // The deck object is told the player data before the tab, both by name through
        // SendMessage.
        _objectPlayerDeck.SendMessage("SetDeckInfo", GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL);

        SetTitle();
        SetNewStarDuelInfo();
        _objectDefaultLoading.SetActive(false);
    }

    private void SetTitle()
    {
        _objectUserTitleSort.SetActive(true);
        _labelUserName.text = _gamePlayerInfoBasic.GetPlayerName();
        // Level 12 reads as the localized prefix immediately followed by "12", with no space.
        _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _gamePlayerInfoBasic.GetPlayerLevel());
        _objectUserTitleSort.SendMessage("Sort");
        _objectBackground.SetActive(true);
        _objectBackground.SendMessage("ChangeSpriteByPath", MissionData.GetPlayerInfoModeDeckBackgroundPath(GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL));
    }

    private void SetNewStarDuelInfo()
    {
        _objectNewStarDuel.SetActive(true);
        _objectNewStarDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerNewStarDuelRank());
        _objectNewStarDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerNewStarDuelRating());
        _objectNewStarDuel.SendMessage("SetCurrentTierIcon");

        // The weekly and end-top panels are switched on here, and each is then either filled or
        // set empty.
        _objectWeekNewStarDuel.SetActive(true);

        // A weekly rating of 0 means empty; any other value, negative included, shows the rank,
        // rating and tier.
        if (0 != _gamePlayerInfoBasic.GetPlayerWeekNewStarDuelRating())
        {
            _objectWeekNewStarDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerWeekNewStarDuelRank());
            _objectWeekNewStarDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerWeekNewStarDuelRating());
            _objectWeekNewStarDuel.SendMessage("SetCurrentTierIcon");
        }
        else
        {
            _objectWeekNewStarDuel.SendMessage("SetEmpty");
        }

        _objectEndTopNewStarDuel.SetActive(true);

        if (0 != _gamePlayerInfoBasic.GetPlayerEndTopNewStarDuelRating())
        {
            _objectEndTopNewStarDuel.SendMessage("SetUserRank", _gamePlayerInfoBasic.GetPlayerEndTopNewStarDuelRank());
            _objectEndTopNewStarDuel.SendMessage("SetUserRaTing", _gamePlayerInfoBasic.GetPlayerEndTopNewStarDuelRating());
            // The end-top panel uses SetTierIcon, while the current and weekly panels use
            // SetCurrentTierIcon.
            _objectEndTopNewStarDuel.SendMessage("SetTierIcon");
        }
        else
        {
            _objectEndTopNewStarDuel.SendMessage("SetEmpty");
        }
    }
}
