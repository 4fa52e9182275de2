/*
 * Shows one currency-like value, chosen by an element type, and keeps its label in step with user
 * data through one polling coroutine per type; it can also show a shop button that opens the shop
 * or a festival window. SetCurrencyElementCode and SetCurrencyElementType configure it, and the
 * type setter stops all running coroutines before starting the matching Process routine. The
 * shop-link setters must come afterwards, because the type setter hides the button. _currency
 * caches the last shown value, so each poll rewrites the label only when the source changes; gold
 * animates its changes through UpdateText, and the movement and duel sword routines also run a
 * countdown in _labelRemainSeconds.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class MyInfoCurrency : MonoBehaviour
{
    public UILabel _labelCurrency = null;
    public UILabel _labelRemainSeconds = null;
    public GameObject _objectIcon = null;
    public GameObject _objectShopButton = null;

    private GameObject _objectMsgBox = null;
    private GameObject _objectShopWindow = null;

    int _elementType;
    int _elementCode;
    /// <summary>
    /// Last value written to the label; it is set to -1 on a type change so that the first poll
    /// writes the label for any non-negative count.
    /// </summary>
    private int _currency;
    /// <summary>
    /// Set by SetResouceTypeShopLink; when it equals the festival shop type, clicks go to the
    /// festival window instead of the regular shop.
    /// </summary>
    int _resouceShopType;

    void OnEnable()
    {
        // Re-enabling rebuilds the display for the stored type, which restarts the polling
        // coroutine. SetCurrencyElementType clears the shop type and hides the button, so both are
        // saved first and restored after; a zero type means nothing has been configured yet.
        if (_elementType != 0)
        {
            int _shopType = _resouceShopType;
            bool _shopButtonActive = _objectShopButton.activeSelf;
            SetCurrencyElementType(_elementType);
            _resouceShopType = _shopType;
            _objectShopButton.SetActive(_shopButtonActive);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    //홈 화면 돌아올때 코루틴 갱신.
    void OnApplicationPause(bool _pause)
    {
        // Only resuming matters here. The local second counters in the countdown routines do not
        // advance while paused, so those routines are restarted to re-read the remaining seconds
        // from user data.
        if (_pause)
        {
            return;
        }

        //경과 시간이 진행되야하는 표시는 코루틴으로 재갱신 시켜준다.
        if (_elementType == ConstValue.CT_MOVEMENT || _elementType == ConstValue.CT_DUEL_SWORD || _elementType == ConstValue.CT_NEWSTAR_DUEL_SWORD)
        {
            // This also stops the running Process routine, so the restart below does not leave two
            // copies counting down.
            StopAllCoroutines();
            StartCoroutine("AfterApplicationPause");
        }
    }

    IEnumerator AfterApplicationPause()
    {
        // Waits one frame before restarting the countdown routine that matches the current type.
        yield return null;
        switch (_elementType)
        {
            case ConstValue.CT_MOVEMENT:
                StartCoroutine("ProcessMovement");
                break;
            case ConstValue.CT_DUEL_SWORD:
                StartCoroutine("ProcessDuelSword");
                break;
            case ConstValue.CT_NEWSTAR_DUEL_SWORD:
                StartCoroutine("ProcessNewStarDuelSword");
                break;
        }
    }

    void SetCurrencyElementCode(int _code)
    {
        // Used for the icon path and by ProcessResource; set it before SetCurrencyElementType so
        // the icon is resolved with the right code.
        _elementCode = _code;
    }

    void SetCurrencyElementType(int _type)
    {
        _elementType = _type;
        _currency = -1;
        _resouceShopType = 0;

        _labelRemainSeconds.gameObject.SetActive(false);

        // The icon path depends on both the type and the current _elementCode.
        _objectIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_elementType, _elementCode));

        switch (_elementType)
        {
            // Infinite crystal starts no polling routine, so the label keeps whatever text it
            // already had.
            case ConstValue.CT_CRYSTAL_INFINITE:
                {
                }
                break;
            case ConstValue.CT_ENERGY:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessEnergy");
                }
                break;
            case ConstValue.CT_GOLD:
                {
                    // Gold writes its value at once and sets _currency, so ProcessGold only
                    // animates later changes.
                    _currency = UserDataManager.UserData.GetGold();
                    _labelCurrency.text = string.Format("{0:n0}", UserDataManager.UserData.GetGold());
                    StopAllCoroutines();
                    StartCoroutine("ProcessGold");
                }
                break;
            //보유량 표시
            case ConstValue.CT_JEWELRY:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessJewelry");
                }
                break;
            case ConstValue.CT_MEDAL:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessMedal");
                }
                break;
            //총 보유량/최대 보유량 형식으로 표시
            case ConstValue.CT_MOVEMENT:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessMovement");
                }
                break;
            //보유량 표시
            case ConstValue.CT_RESOURCE:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessResource");
                }
                break;
            case ConstValue.CT_HONOR_POINT:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessHonorpoint");
                }
                break;
            case ConstValue.CT_DUEL_SWORD:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessDuelSword");
                }
                break;
            case ConstValue.CT_NEWSTAR_DUEL_SWORD:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessNewStarDuelSword");
                }
                break;
            //총 보유량/최대 보유량 형식으로 표시
            case ConstValue.CT_MONSTER_HORN:
                {
                    StopAllCoroutines();
                    StartCoroutine("ProcessMonsterHorn");
                }
                break;
        }

        // Every type change hides the shop button; call SetCurrencyShopLink or
        // SetResouceTypeShopLink afterwards to show it.
        _objectShopButton.SetActive(false);
    }

    void SetCurrencyShopLink()
    {
        // Only these five types turn the shop button on; for other types its state is left as it
        // is.
        switch (_elementType)
        {
            case ConstValue.CT_DUEL_SWORD:
            case ConstValue.CT_GOLD:
            case ConstValue.CT_JEWELRY:
            case ConstValue.CT_ENERGY:
            case ConstValue.CT_MOVEMENT:
                {
                    _objectShopButton.SetActive(true);
                }
            break;
        }
    }

    void SetResouceTypeShopLink(int _resourceShopType)
    {
        _resouceShopType = _resourceShopType;

        // Any other shop type is stored but leaves the button unchanged.
        if (_resouceShopType == ConstValue.RESOURCE_SHOP_TYPE_FESTIVAL)
        {
            _objectShopButton.SetActive(true);
        }
    }

    /// <summary>
    /// Polls daily energy once per ONE_SECOND and rewrites the label only when the value differs
    /// from _currency.
    /// </summary>
    IEnumerator ProcessEnergy()
    {
        while (true)
        {
            if (_currency != UserDataManager.DailyData.GetEnergy())
            {
                _labelCurrency.text = UserDataManager.DailyData.GetEnergy().ToString();
                _currency = UserDataManager.DailyData.GetEnergy();
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    IEnumerator ProcessGold()
    {
        while (true)
        {
            if (_currency != UserDataManager.UserData.GetGold())
            {
                // Stops any running count-up and starts a new one toward the new gold value.
                // StartCoroutine runs it up to its first yield at once, so it reads the old
                // _currency as its start before the assignment below overwrites it.
                StopCoroutine("UpdateText");
                StartCoroutine("UpdateText", UserDataManager.UserData.GetGold());

                // Starts a pulsing scale; UpdateText stops it when its animation finishes.
                gameObject.SendMessage("StartRepeatScale");

                _currency = UserDataManager.UserData.GetGold();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator ProcessJewelry()
    {
        while (true)
        {
            if (_currency != UserDataManager.UserData.GetJewelry())
            {
                _labelCurrency.text = UserDataManager.UserData.GetJewelry().ToString();
                _currency = UserDataManager.UserData.GetJewelry();
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    IEnumerator ProcessMedal()
    {
        while (true)
        {
            if (_currency != UserDataManager.UserData.GetMedal())
            {
                _labelCurrency.text = UserDataManager.UserData.GetMedal().ToString();
                _currency = UserDataManager.UserData.GetMedal();
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    /// <summary>
    /// Shows movement as current/max for the user's level. While below max it also shows a
    /// countdown to the next refill: a local counter drops by one each tick and is re-read from
    /// user data when it reaches zero.
    /// </summary>
    IEnumerator ProcessMovement()
    {
        StringBuilder _sb = new StringBuilder();
        int _totalSeconds = UserDataManager.UserData.GetMovementRemainSeconds();

        while (true)
        {
            if (UserDataManager.UserData.GetMovement() < UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()))
            {
                if (_totalSeconds == 0)
                {
                    _totalSeconds = UserDataManager.UserData.GetMovementRemainSeconds();
                }

                // Example: 3725 seconds gives (3725 % 3600) / 60 = 2 minutes and 3725 % 60 = 5
                // seconds, shown as 02:05; whole hours are not shown.
                int _minuteSeconds = (_totalSeconds % 3600) / 60;
                int _seconds = _totalSeconds % 60;

                if (_labelRemainSeconds)
                {
                    if (!_labelRemainSeconds.gameObject.activeSelf)
                    {
                        _labelRemainSeconds.gameObject.SetActive(true);
                    }

                    _sb.Length = 0;
                    _sb.Append(LocalTextData.GetLocalText(ConstString.ID_1448));
                    // The colon in "00:" is copied as a literal by the custom numeric format, so 2
                    // becomes "02:".
                    _sb.Append(_minuteSeconds.ToString("00:")).Append(_seconds.ToString("00"));
                    _labelRemainSeconds.text = _sb.ToString();

                    // Clamped at zero so that the reload check above fires on the next tick.
                    _totalSeconds = Mathf.Max(0, _totalSeconds - 1);
                }
            }
            else if (_labelRemainSeconds.gameObject.activeSelf)
            {
                _labelRemainSeconds.gameObject.SetActive(false);
            }

            if (_currency != UserDataManager.UserData.GetMovement())
            {
                _sb.Length = 0;
                _sb.Append(UserDataManager.UserData.GetMovement().ToString()).Append("/").Append(UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()).ToString());
                _labelCurrency.text = _sb.ToString();

                _currency = UserDataManager.UserData.GetMovement();
                // When movement reaches zero, the countdown is resynced from user data, less one
                // second.
                if (_currency == 0)
                {
                    _totalSeconds = Mathf.Max(0, UserDataManager.UserData.GetMovementRemainSeconds() - 1);
                }
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    IEnumerator ProcessResource()
    {
        while (true)
        {
            // Counts the inventory items that have _elementCode and shows the count with thousands
            // separators.
            int _resourceCount = ItemInvenManager.GetItemInvenCountByCode(1, _elementCode);

            if (_currency != _resourceCount)
            {
                _currency = _resourceCount;

                _labelCurrency.text = string.Format("{0:n0}", _currency);
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    IEnumerator ProcessHonorpoint()
    {
        while (true)
        {
            if (_currency != UserDataManager.UserData.GetHonorPoint())
            {
                _labelCurrency.text = UserDataManager.UserData.GetHonorPoint().ToString();
                _currency = UserDataManager.UserData.GetHonorPoint();
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    /// <summary>
    /// Same countdown and current/max logic as ProcessMovement, using the duel sword count and the
    /// duel mode maximum.
    /// </summary>
    IEnumerator ProcessDuelSword()
    {
        StringBuilder _sb = new StringBuilder();
        int _totalSeconds = UserDataManager.UserData.GetDuelSwordRemainSeconds();

        while (true)
        {
            if (UserDataManager.UserData.GetDuelSword() < DuelModeData.GetData()._maxDuelSword)
            {
                if (_totalSeconds == 0)
                {
                    _totalSeconds = UserDataManager.UserData.GetDuelSwordRemainSeconds();
                }

                int _minuteSeconds = (_totalSeconds % 3600) / 60;
                int _seconds = _totalSeconds % 60;

                if (_labelRemainSeconds)
                {
                    if (!_labelRemainSeconds.gameObject.activeSelf)
                    {
                        _labelRemainSeconds.gameObject.SetActive(true);
                    }

                    _sb.Length = 0;
                    _sb.Append(LocalTextData.GetLocalText(ConstString.ID_1448));
                    _sb.Append(_minuteSeconds.ToString("00:")).Append(_seconds.ToString("00"));
                    _labelRemainSeconds.text = _sb.ToString();

                    _totalSeconds = Mathf.Max(0, _totalSeconds - 1);
                }
            }
            else if (_labelRemainSeconds.gameObject.activeSelf)
            {
                _labelRemainSeconds.gameObject.SetActive(false);
            }

            if (_currency != UserDataManager.UserData.GetDuelSword())
            {
                _sb.Length = 0;
                _sb.Append(UserDataManager.UserData.GetDuelSword().ToString()).Append("/").Append(DuelModeData.GetData()._maxDuelSword.ToString());
                _labelCurrency.text = _sb.ToString();

                _currency = UserDataManager.UserData.GetDuelSword();
                if (_currency == 0)
                {
                    _totalSeconds = Mathf.Max(0, UserDataManager.UserData.GetDuelSwordRemainSeconds() - 1);
                }
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    /// <summary>
    /// Same countdown and current/max logic as ProcessMovement, using the new star duel sword count
    /// and its own maximum.
    /// </summary>
    IEnumerator ProcessNewStarDuelSword()
    {
        StringBuilder _sb = new StringBuilder();
        int _totalSeconds = UserDataManager.UserData.GetNewStarDuelSwordRemainSeconds();

        while (true)
        {
            if (UserDataManager.UserData.GetNewStarDuelSword() < NewStarDuelData.GetData()._maxNewStarDuelSword)
            {
                if (_totalSeconds == 0)
                {
                    _totalSeconds = UserDataManager.UserData.GetNewStarDuelSwordRemainSeconds();
                }

                int _minuteSeconds = (_totalSeconds % 3600) / 60;
                int _seconds = _totalSeconds % 60;

                if (_labelRemainSeconds)
                {
                    if (!_labelRemainSeconds.gameObject.activeSelf)
                    {
                        _labelRemainSeconds.gameObject.SetActive(true);
                    }

                    _sb.Length = 0;
                    _sb.Append(LocalTextData.GetLocalText(ConstString.ID_1448));
                    _sb.Append(_minuteSeconds.ToString("00:")).Append(_seconds.ToString("00"));
                    _labelRemainSeconds.text = _sb.ToString();

                    _totalSeconds = Mathf.Max(0, _totalSeconds - 1);
                }
            }
            else if (_labelRemainSeconds.gameObject.activeSelf)
            {
                _labelRemainSeconds.gameObject.SetActive(false);
            }

            if (_currency != UserDataManager.UserData.GetNewStarDuelSword())
            {
                _sb.Length = 0;
                _sb.Append(UserDataManager.UserData.GetNewStarDuelSword().ToString()).Append("/").Append(NewStarDuelData.GetData()._maxNewStarDuelSword.ToString());
                _labelCurrency.text = _sb.ToString();

                _currency = UserDataManager.UserData.GetNewStarDuelSword();
                if (_currency == 0)
                {
                    _totalSeconds = Mathf.Max(0, UserDataManager.UserData.GetNewStarDuelSwordRemainSeconds() - 1);
                }
            }

            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    /// <summary>
    /// Shows the party raid play count against the party raid maximum as "count/max", refreshed
    /// whenever the count changes.
    /// </summary>
    IEnumerator ProcessMonsterHorn()
    {
        while (true)
        {
            if (_currency != UserDataManager.DailyData.GetPartyRaidPlayCount())
            {
                _labelCurrency.text = string.Format("{0}/{1}",
                    UserDataManager.DailyData.GetPartyRaidPlayCount(),
                    PartyRaidData.Data._maxPartyRaidAp);

                _currency = UserDataManager.DailyData.GetPartyRaidPlayCount();
            }
            
            yield return new WaitForSeconds(ConstValue.ONE_SECOND);
        }
    }

    /// <summary>
    /// Counts up over one second. Each frame shows the start value plus the elapsed fraction times
    /// the difference; for example, going from 1,000 to 2,000, at 0.25 s it shows 1,000 + 1,000 *
    /// 0.25 = 1,250.
    /// </summary>
    IEnumerator UpdateText(int _targetCurrency)
    {
        float _timeSec = 1f;
        float _currentTime = 0;

        // _prev is the value on screen when the animation began, read before ProcessGold updates
        // _currency.
        int _prev = _currency;
        int _current = _prev;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _timeSec)
            {
                // By this point ProcessGold has already set _currency to the target, so the last
                // frame shows the exact value.
                _labelCurrency.text = string.Format("{0:n0}", _currency);
                break;
            }

            float _rate = _currentTime / _timeSec;
            _current = _prev + (int)((_targetCurrency - _prev) * _rate);
            _labelCurrency.text = string.Format("{0:n0}", _current);

            yield return null;
        }

        // Ends the pulse started in ProcessGold; an animation stopped by a newer change never
        // reaches this line.
        gameObject.SendMessage("StopRepeatScale");
    }

    /// <summary>
    /// Looks the shop window up once through FindObjectManager and caches it; returns null while
    /// there is neither a cached window nor a manager.
    /// </summary>
    GameObject GetShopWindow()
    {
        if (_objectShopWindow == null && FindObjectManager.instance != null)
        {
            _objectShopWindow = FindObjectManager.instance.GetObject("ShopWindow - Modal");
        }

        return _objectShopWindow;
    }

    GameObject GetMessageBox()
    {
        if (_objectMsgBox == null && FindObjectManager.instance != null)
        {
            _objectMsgBox = FindObjectManager.instance.GetObject("MessageBox");
        }

        return _objectMsgBox;
    }


    /// <summary>
    /// Festival currencies open the festival window and return. Otherwise, if the shop window
    /// exists, the player's stage progress is checked against the shop unlock stage before the shop
    /// opens.
    /// </summary>
    public void OnClickButton()
    {
        //축제이벤트에서 사용되는 재화인 경우 축제이벤트 상점으로 이동.
        if (IsRecouseTypeShopOpen())
            return;

        GameObject _objectShopWindow = GetShopWindow();
        if (_objectShopWindow)
        {
            // At or below the limit stage the shop stays closed, and a message names the required
            // chapter and stage.
            if (UserCampaignManager.GetStageNumber(ConstValue.CT_INDEX_CAMPAIGN, ConstValue.CT_INDEX_CHAPTER) <= UIBanData.GetUiBanBaicList()._shopLimitCampaignStage)
            {
                int _shopLimitCampaignStage = UIBanData.GetUiBanBaicList()._shopLimitCampaignStage;
                CampaignModeBattleBasic _limitCampaignBattleBasic = CampaignModeData.Data(ConstValue.CT_INDEX_CAMPAIGN).GetCampaignBattleBasicByNumber(_shopLimitCampaignStage, false);
                int _chapterNumber = _limitCampaignBattleBasic._chapterIndex;
                int _stageNumber = CampaignModeData.Data(ConstValue.CT_INDEX_CAMPAIGN).GetChapterStageNumberByNumber(_shopLimitCampaignStage);

                string _localText = LocalTextData.GetLocalText(ConstString.ID_1495);
                // Example: chapter 3, stage 5 becomes "3-5", which replaces "@" in the text; "$"
                // is replaced with the season text.
                string _chapterStageLocalText = string.Format("{0}-{1}", _chapterNumber, _stageNumber);
                _localText = _localText.Replace("$", CampaignModeData.Data(ConstValue.CT_INDEX_CAMPAIGN).GetSeasonLocalText());
                _localText = _localText.Replace("@", _chapterStageLocalText);

                GameObject _objMsgBox = GetMessageBox();
                if (_objMsgBox)
                {
                    _objMsgBox.SetActive(true);
                    _objMsgBox.SendMessage("SetMessageBox", new MessageBoxData(_localText, null, MsgBoxType.MSG_BASE, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty,
                        "GUI1*textbar_char1"));
                }
                return;
            }

            _objectShopWindow.SetActive(true);
            _objectShopWindow.SendMessage("CreateShop");

            // Gold, jewelry and the crystal-related types pick a tab; other types open the shop
            // without selecting one.
            switch (_elementType)
            {
                case ConstValue.CT_GOLD:
                    _objectShopWindow.SendMessage("SelectShopTabType", GameUtil.ParseInt(ConstValue.CATEGORY_SHOP_GOODS_RESOURCE_TYPE));
                    break;
                case ConstValue.CT_JEWELRY:
                    _objectShopWindow.SendMessage("SelectShopTabType", GameUtil.ParseInt(ConstValue.CATEGORY_SHOP_CATEGORY_JEWELRY));
                    break;
                case ConstValue.CT_CRYSTAL_INFINITE:
                case ConstValue.CT_ENERGY:
                case ConstValue.CT_MOVEMENT:
                case ConstValue.CT_NEWSTAR_DUEL_SWORD:
                case ConstValue.CT_DUEL_SWORD:
                    _objectShopWindow.SendMessage("SelectShopTabType", GameUtil.ParseInt(ConstValue.CATEGORY_SHOP_TYPE_CRYSTAL));
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true only when the festival window was opened. The resource's _magicValue1 is cast
    /// to the window open type and _magicValue2 is used as the festival index. Returns false for a
    /// non-festival shop type or when no FestivalManager instance exists, so the caller goes on to
    /// the regular shop.
    /// </summary>
    bool IsRecouseTypeShopOpen()
    {
        if (_resouceShopType == ConstValue.RESOURCE_SHOP_TYPE_FESTIVAL)
        {
            if (FestivalManager.Instance != null)
            {
                ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_elementCode);
                FestivalDataBasic festivalBasic = FestivalData.GetFestivalDataBasicByIndex((int)resourcesBasic._magicValue2);
                FestivalManager.Instance.OpenWindow(new ExtendFestivalWindowOpenData((FestivalWindowOpenType)(int)resourcesBasic._magicValue1, festivalBasic));

                return true;
            }

            return false;
        }

        return false;
    }
}
