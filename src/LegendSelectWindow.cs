/*
 * Shows a row of character package buttons and handles the scout purchase made from them. Opening
 * the window, normally or modally, runs SetData. SetData first has CreateButton build one button
 * per anchor transform. It then fills each button through SendMessage with its name, info, magic
 * value and goods index, but only if the text-code arrays match the button count. A completed
 * purchase plays a scout effect for the first bought item and then closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendSelectWindow : PackageWindowBase 
{
    /// <summary>
    /// Name text codes, one per button in anchor order; SetData configures nothing unless this
    /// length equals the number of buttons.
    /// </summary>
    public int[] _charNameLocalTextCode;
    /// <summary>
    /// Info text codes, paired by index with _charNameLocalTextCode and held to the same length
    /// rule.
    /// </summary>
    public int[] _infoLocalTextCode;
    /// <summary>
    /// CreateButton makes one button per entry, so this array's length sets how many buttons exist.
    /// </summary>
    public Transform[] _transformButtonPositions;
    public GameObject _objectCharCardWindow;

    /// <summary>
    /// Clip name handed to the scout effect together with the first purchased goods in
    /// OnBuyComplete.
    /// </summary>
    public string _playAnimClipName = "DefaultCharscout_Anim";

    /// <summary>
    /// Filled once by CreateButton and never cleared, so reopening the window reuses the same
    /// buttons.
    /// </summary>
    private List<GameObject> _buttonList = new List<GameObject>();


    public override void Init()
    {
        base.Init();
    }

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

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        // 임시 구매 예외 처리
        if (FindObjectManager.instance)
        {
            List<RandomGoodsBasic> list = PurchaseManager.Instance.GetResultGoodsItem();

            // Only the first result goods is shown; an empty result list skips the effect, but the
            // window still closes below.
            if (list.Count > 0)
            {
                FindObjectManager.instance.SetDefaultCharScoutEffect(new DefaultCharScoutEffectData(list[0], _playAnimClipName));
            }
        }

        OnClickClose();
    }

    private void OnBuyItem(GoodsDataBasic _basic)
    {
        // Buys in the scout shop with this window's object attached and OnBuyComplete as the
        // success callback; the remaining arguments stay zero or null.
        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, 
                                                               ShopType.ST_SCOUT, 
                                                               _basic, 
                                                               gameObject,
                                                               OnBuyComplete, 
                                                               null, 
                                                               null, 
                                                               0));
    }

    private void CreateButton(int _popupType)
    {
        // Builds only while the list is empty, so a later call with a different popup type keeps
        // the prefab chosen the first time.
        if (_buttonList.Count == 0 && _transformButtonPositions != null)
        {
            for (int i = 0, max = _transformButtonPositions.Length; i < max; ++i)
            {
                GameObject button = null;

                // The char-sex popup type uses one prefab and every other type uses the other.
                if (_popupType == (int)FestivalType.FT_PACKAGE_CHAR_SEX)
                {
                    button = Instantiate(Resources.Load("Prefabs/PackageGUI/SixDevilStarSelectButton", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
                }
                else
                {
                    button = Instantiate(Resources.Load("Prefabs/PackageGUI/DominusOctoSelectButton", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
                }

                Transform buttonTr = button.transform;

                buttonTr.parent = _transformButtonPositions[i];

                // Scale and position are reset after parenting so each button sits exactly on its
                // anchor.
                buttonTr.localScale = Vector3.one;
                buttonTr.localPosition = Vector3.zero;

                _buttonList.Add(button);
            }
        }
    }

    private void SetData(FestivalDataBasic _festivalDataBasic)
    {
        CreateButton(_festivalDataBasic._popupType);

        // On a length mismatch the buttons remain on screen but receive no data.
        if(_buttonList.Count != _charNameLocalTextCode.Length || 
            _buttonList.Count != _infoLocalTextCode.Length)
        {
            return;
        }

        if (_festivalDataBasic._popupType == (int)FestivalType.FT_PACKAGE_CHAR_SEX)
        {
            for (int i = 0, max = _buttonList.Count; i < max; ++i)
            {
                // Button i gets the i-th name and info codes and the base class's i-th magic value
                // and goods index, so all these arrays must share one order.
                _buttonList[i].SendMessage("SetEventTrigger", gameObject);
                _buttonList[i].SendMessage("SetName", _charNameLocalTextCode[i]);
                _buttonList[i].SendMessage("SetInfo", _infoLocalTextCode[i]);
                _buttonList[i].SendMessage("SetInfoButton", GetMagicValueIndex(i));
                _buttonList[i].SendMessage("SetButton", GetGoodsIndex(i));
            }
        }

        // Popup types other than these two still get buttons, but neither loop configures them.
        if (_festivalDataBasic._popupType == (int)FestivalType.FT_PACKAGE_DOMINUS_OCTO)
        {
            for (int i = 0, max = _buttonList.Count; i < max; ++i)
            {
                _buttonList[i].SendMessage("SetEventTrigger", gameObject);
                _buttonList[i].SendMessage("SetName", _charNameLocalTextCode[i]);
                _buttonList[i].SendMessage("SetInfo", _infoLocalTextCode[i]);
                _buttonList[i].SendMessage("SetInfoButton", GetMagicValueIndex(i));
                // Same data as the char-sex loop, except the goods index goes to
                // SetDominusOctoButton instead of SetButton.
                _buttonList[i].SendMessage("SetDominusOctoButton", GetGoodsIndex(i));
            }
        }
    }


    private void ShowCharInfo(CharBasic _charBasic)
    {
        if (_charBasic == null)
        {
            return;
        }

        // The preview character is built at its maximum growth level, narrowed to a byte.
        BattleCharData battleCharData = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_charBasic._code, (byte)_charBasic._growthInfo._maxLevel));

        _objectCharCardWindow.SetActive(true);
        // The card window is switched on first and then receives the ability grid data for the
        // built character.
        _objectCharCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo(5, battleCharData));
    }
}
