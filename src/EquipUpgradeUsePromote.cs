/*
 * Shows how many simple summons tickets are owned for upgrading. Awake sets the ticket icon and
 * title once. SetUsePromote writes the count, coloured _haveColor above zero and _emptyColor
 * otherwise, and then sends Sort to this object.
 */
using UnityEngine;

/// <summary>
/// 강화할때 사용하는 간편소환대 갯수
/// </summary>
public class EquipUpgradeUsePromote : MonoBehaviour
{
    public GameObject _objectIcon;
    public UILabel _labelTitle;
    public UILabel _labeCount;
    public Color _haveColor;
    public Color _emptyColor;

	
    void Awake()
    {
        ResourcesBasic _resourcesBasic = ResourcesData.GetResourceBasicByResourcesType((int)ResourceType.RT_SIMPLE_SUMMONS_TICKET);
        _objectIcon.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIcon);
        _labelTitle.text = string.Format("{0} {1}", _resourcesBasic._nameNoneBB, LocalTextData.GetLocalText(1525));
    }

    void SetUsePromote(int _count)
    {
        if (_count > 0)
            _labeCount.color = _haveColor;
        else
            _labeCount.color = _emptyColor;

        _labeCount.text = string.Format("{0} {1}", LocalTextData.GetLocalText(222), _count);    // 소유량
        gameObject.SendMessage("Sort");
    }
}
