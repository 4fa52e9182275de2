/*
 * Shows one effect entry as a name, a title and an icon. Awake builds two hidden icon objects and
 * a hidden set effect from prefabs, all parented under this widget. SetEffectItem later hides
 * everything, fills the name, shows one icon and a title chosen by the item's type, and then turns
 * the set effect back on. The icons are created once and reused for every item, so SetEffectItem
 * depends on Awake having run.
 */
using UnityEngine;

public class GameEffectWidget : MonoBehaviour
{
    public UILabel _labelTitle;
    public UILabel _labelName;

    private GameObject[] _objectInvenItemIcon;
    private GameObject _objectSetEff;

    private string[] _stringItemIconName = new string[]
    {
        "CharIcon",
        "DeckSetIcon",
        string.Empty
    };

    void Awake()
    {
        Transform parent = transform;

        // Two icons are built: index 0 from the character icon prefab and index 1 from the deck
        // set prefab. SetEffectItem addresses them by these indexes.
        _objectInvenItemIcon = new GameObject[2];

        for (int i = 0; i < 2; ++i)
        {
            _objectInvenItemIcon[i] = Object.Instantiate(Resources.Load("Prefabs/Icon/" +
                    _stringItemIconName[i], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            
            Transform ownTrans = _objectInvenItemIcon[i].transform;

            ownTrans.parent = parent;
            ownTrans.localScale = new Vector3(0.8f, 0.8f, 1f);
            ownTrans.localPosition = new Vector3(0f, 60f, 0f);

            // Both icons share the same offset of 60 above the widget's center. The character icon
            // is then shrunk from 0.8 to 0.7.
            if (i == 0)
            {
                ownTrans.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            
            _objectInvenItemIcon[i].SetActive(false);
        }

        _objectSetEff = Object.Instantiate(Resources.Load("Prefabs/Effect/Set_effect",
                typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        
        Transform trans = _objectSetEff.transform;
        trans.parent = parent;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;

        _objectSetEff.SetActive(false);
    }

    /// <summary>
    /// Nothing in the class calls it, but being private it can still be reached by name through
    /// Unity's SendMessage. Everything is hidden first so that an icon shown for a previous item
    /// does not stay visible.
    /// </summary>
    private void SetEffectItem(GameEffectWidgetItem _item)
    {
        _objectSetEff.SetActive(false);
        
        for (int i = 0; i < 2; ++i)
        {
            _objectInvenItemIcon[i].SetActive(false);
        }

        _labelName.text = _item._name;

        // For a type other than these two, both icons stay hidden and the title keeps whatever
        // text it had before.
        switch (_item._type)
        {
            case EffectType.ET_FRIEND:
                _objectInvenItemIcon[0].SetActive(true);
                _objectInvenItemIcon[0].SendMessage("SetCharPath",
                    _item._battleCahrData.GetCharDesignBasic()._uiIconImageName);
                _objectInvenItemIcon[0].SendMessage("SetStar", _item._battleCahrData.GetChar());
                _objectInvenItemIcon[0].SendMessage("SetLevelByData",
                    new IconLevelData(_item._level, _item._battleCahrData.GetChar()._growthInfo._maxLevel));
                _labelTitle.text = LocalTextData.GetLocalText(1398);
                break;
            case EffectType.ET_DECKSET:
                _objectInvenItemIcon[1].SetActive(true);
                _objectInvenItemIcon[1].SendMessage("SetCharDeckSetBasic", _item._deckSetBasic);
                _objectInvenItemIcon[1].SendMessage("DisableUnionBubbleCount");
                
                // The deck set title depends on whether the set has a nonzero union attack bubble
                // value. The bubble count on the icon is turned off in both cases.
                if(_item._deckSetBasic._unionAttackBubble != 0)
                {
                    _labelTitle.text = LocalTextData.GetLocalText(108);
                }
                else
                {
                    _labelTitle.text = LocalTextData.GetLocalText(1678);
                }
                break;
        }

        // The set effect was deactivated at the top, so each call switches it off and on again
        // around the update.
        _objectSetEff.SetActive(true);
    }
}
