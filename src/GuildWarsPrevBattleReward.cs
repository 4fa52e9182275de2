/*
 * Shows one reward entry for a previous guild-war battle: a title chosen by the battle result and
 * an icon for the rewarded goods. Two icon objects are created lazily and kept. One comes from the
 * item prefab for resources and random boxes, the other from the currency prefab for the currency
 * kinds. SetRewardItem hides both, picks the one matching the goods type and fills it by message,
 * with this object as the icon's event target. OnSelectTrigger opens a detail viewer for a given
 * index.
 */
using UnityEngine;

/// <summary>
///GuildWarsPrevDialogManager의 최저자 보상 아이템세팅 
/// </summary>

public class GuildWarsPrevBattleReward : MonoBehaviour
{
	public UILabel _labelRewardTitle;

    public Vector3 _iconPos;
    public Vector3 _iconScale;

    GameObject _objectCurrencyIcon;
    GameObject _objectItemIcon;

    /// <summary>
    /// 보상타이틀
    /// </summary>
    void SetTitle(GuildwarBattleResultState _type)
    {
        // A result outside the three listed values leaves the title empty.
        string strText = string.Empty;
        switch (_type)
        {
            //승리
           case GuildwarBattleResultState.GBRS_WIN: strText = LocalTextData.GetLocalText(3064); break;
           //패배
           case GuildwarBattleResultState.GBRS_LOSE : strText = LocalTextData.GetLocalText(3083); break;
           //무승부
           case GuildwarBattleResultState.GBRS_DROW : strText = LocalTextData.GetLocalText(3082); break;
        }

        _labelRewardTitle.text = strText;
    }

    /// <summary>
    /// 보상 셋팅
    /// </summary>
    void SetRewardItem(RandomGoodsBasic _goods)
    {
        // Both icons are hidden first so that only the one for the current goods shows; a type
        // with no icon leaves both hidden.
        if (_objectCurrencyIcon != null)
        {
            _objectCurrencyIcon.SetActive(false);
        }

        if (_objectItemIcon != null)
        {
            _objectItemIcon.SetActive(false);
        }

        GameObject _iconObject = GetRewardIcon(_goods._type);

        if (_iconObject != null)
        {
            _iconObject.SetActive(true);

            switch (((ElementType)_goods._type))
            {
                case ElementType.ET_RESOURCES:
                    // Resources are looked up by code. An unknown code leaves the icon active,
                    // showing whatever it held before.
                    ResourcesBasic resourceBasic = ResourcesData.GetResourcesBasicByCode(_goods._code);
                    if (resourceBasic != null)
                    {
                        _iconObject.SendMessage("SetResourcesInvenBasic", resourceBasic);
                        _iconObject.SendMessage("SetItemCount", _goods._count);
                        _iconObject.SendMessage("SetEventTrigger", this.gameObject);
                    }
                    break;
                case ElementType.ET_RANDOM_BOX:
                    RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_goods._code);
                    if (randomBoxBasic != null)
                    {
                        _iconObject.SendMessage("SetRandomBoxBasic", RandomBoxData.GetRandomBoxBasic(_goods._code));
                        _iconObject.SendMessage("SetItemCount", _goods._count);
                        // Random boxes also receive their code as the unique index.
                        _iconObject.SendMessage("SetUniqueIndex", (uint)_goods._code);
                        _iconObject.SendMessage("SetEventTrigger", this.gameObject);
                    }
                    break;
                case ElementType.ET_DUELSWORD:
                case ElementType.ET_GOLD:
                case ElementType.ET_JEWELRY:
                case ElementType.ET_ESCORTSTONE:
                case ElementType.ET_ENERGY:
                case ElementType.ET_MOVEMENT:
                case ElementType.ET_MEDAL:
                case ElementType.ET_HONORPOINT:
                case ElementType.ET_ARENASWORD:
                case ElementType.ET_EXP:
                case ElementType.ET_NEWSTAR_DUELSWORD:
                    case ElementType.ET_MONSTER_HORN:
                    // Currency icons get the type and count together in CurrencyIconData, and the
                    // count again through SetItemCount.
                    _iconObject.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
                    _iconObject.SendMessage("SetItemCount", _goods._count);
                    _iconObject.SendMessage("SetEventTrigger", this.gameObject);
                    break;
            }
        }
    }   

    /// <summary>
    /// Returns the cached icon for the goods type, creating it on first use under this transform
    /// with the configured position and scale. Types not listed return null.
    /// </summary>
    GameObject GetRewardIcon(int _type)
    {
        switch ((ElementType)_type)
        {
            case ElementType.ET_RANDOM_BOX:
            case ElementType.ET_RESOURCES:
                // Resources and random boxes share the item icon, so switching between them reuses
                // one object.
                if (_objectItemIcon == null)
                {
                    _objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject,
                                   new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
                    Transform tempTran = _objectItemIcon.transform;
                    tempTran.parent = this.transform;
                    tempTran.localScale = _iconScale;
                    tempTran.localPosition = _iconPos;
                }
                return _objectItemIcon;

            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_EXP:
            case ElementType.ET_NEWSTAR_DUELSWORD:
                    case ElementType.ET_MONSTER_HORN:
                // Every listed currency kind shares the one currency icon.
                if (_objectCurrencyIcon == null)
                {
                    _objectCurrencyIcon = Instantiate(Resources.Load("Prefabs/Icon/CurrencyIcon", typeof(GameObject)) as GameObject,
                                   new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
                    Transform tempTran = _objectCurrencyIcon.transform;
                    tempTran.parent = this.transform;
                    tempTran.localScale = _iconScale;
                    tempTran.localPosition = _iconPos;
                }
                return _objectCurrencyIcon;
        }
        return null;
    }

    void SetRewardIconItem(GameObject _objectIcon)
    {
        _objectIcon.SetActive(true);
    }

    /// <summary>
    /// 보상 아이콘 클릭시 상세보기
    /// </summary>
    void OnSelectTrigger(uint _index)
    {
        // The viewer opens only when FindObjectManager exists; only the clicked index varies, and
        // the other ViewerCardInfo arguments are constants.
        if(FindObjectManager.instance != null)
            FindObjectManager.instance.SetViewer( new ViewerCardInfo(5, (int)_index, 1, 0, 0, null, null, "OnCompleteClose", false, 0));
    }
}
