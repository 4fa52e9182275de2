/*
 * Hosts the reward-choice grid for a select box item from the inventory and sends the player's
 * choice to the server. SetSelectItemBoxItemInvenBasic, reached by message, accepts only resource
 * items. It titles the window, looks up the box named by the resource's _magicValue1 and hands
 * that box's entries to the grid. Entry cells report back through OnSelectItemInfo, which opens a
 * detail viewer, and through OnReviceSelctTarget, which sends the use request. When the request
 * completes, the archives container is told if it is active and the window closes itself.
 */
using UnityEngine;

public class ReciveTargetItemWindow : MonoBehaviour
{
    public GameObject _objectArchivesContain;
    public GameObject _objectCharCardWindow;
	public UILabel _labelWindowTitle;
    public GameObject _objectGrid;

    ItemInvenBasic _selectItemBoxItemInvenBasic;

    private void OnDisable()
    {
        // When LoadingManager.IsNotChangeLevel() is true, the selection and the grid are kept as
        // they are.
        if (LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        _selectItemBoxItemInvenBasic = null;

        if (_objectGrid)
        {
            _objectGrid.SetActive(false);
        }
    }

    private void SetSelectItemBoxItemInvenBasic(ItemInvenBasic _item)
    {
        _selectItemBoxItemInvenBasic =_item;

        // Any item outside the resource category closes the window at once, since the steps below
        // expect a resource entry.
        if (_selectItemBoxItemInvenBasic.GetCategory() != (int)ItemInvenCategoryType.IIC_RESOURCE)
        {
            gameObject.SendMessage("OnClose");
            GameUtil.Log("SetSelectItemBoxBasic Can't Use ItemType : _item.GetCategory()" + _selectItemBoxItemInvenBasic.GetCategory());
            return;
        }

        ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_selectItemBoxItemInvenBasic.GetCode());
        if (_resourceBasic == null)
        {
            gameObject.SendMessage("OnClose");
            GameUtil.Log("SetSelectItemBoxBasic : _resourceBasic is null");
            return;
        }

        _labelWindowTitle.text = _resourceBasic._nameNoneBB;

		SelectItemBox _selectItemBox = SelectItemBoxData.GetSelectItemBox((int)_resourceBasic._magicValue1);
		if (_selectItemBox != null)
		{
            // Activated before the list is sent, so the grid's Awake has already wired its
            // UIWrapContent when SetItemList arrives.
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetItemList", _selectItemBox._itemList);
		}
    }

    private void OnSelectItemInfo(SelectItemBoxDataBasic _basic)
    {
        switch ((ElementType)_basic._type)
        {
            case ElementType.ET_CHAR:
                {
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode(_basic._code);
                    // Characters are previewed as a battle character at the level taken from
                    // _growthInfo._maxLevel, in display-only mode.
                    BattleCharData battleCharData = new BattleCharData(GameUtil.ConvertSimpleByCharCode(charBasic._code, (byte)charBasic._growthInfo._maxLevel, (byte)0));

                    _objectCharCardWindow.SetActive(true);
                    _objectCharCardWindow.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo((int)CharViewerType.CVT_JUST_DISPLAY_CHAR, battleCharData));
                }
                break;
            default:
                {
                    FindObjectManager.instance.SetViewer(new ViewerCardInfo(_basic._type, _basic._code, _basic._count));
                }
                break;
        }
    }

    private void OnReviceSelctTarget(SelectItemBoxDataBasic _basic)
    {
        // Without a stored box item there is nothing to spend, so no request is sent.
        if (_selectItemBoxItemInvenBasic == null)
        {
            return;
        }
        WebServerModule.instance.Request(new UseSelectItemBoxRequest(_selectItemBoxItemInvenBasic, _basic, OnCompleteReciveRequest));
    }

    void OnCompleteReciveRequest()
    {
        if (_objectArchivesContain.activeInHierarchy)
        {
            _objectArchivesContain.SendMessage("OnCompleteResourceUseRequest");
        }

        gameObject.SendMessage("OnClose");
    }

    void OnMoveScreenOut()
    {
        // Moved far to the side rather than deactivated, so the objects and coroutines under it
        // keep running.
        transform.localPosition = new Vector3(-10000, 0, 0);
    }

    void OnMoveScreenIn()
    {
        transform.localPosition = Vector3.zero;
    }
}
