/*
 * Opens the character selection grid for one soul item and passes the chosen character and slot
 * back to its caller. SetSoulItemCharSelectWindow looks the item up by index; when it is found,
 * the window shows the grid and sends it the item, and otherwise it raises a message box if the
 * manager exists. A grid cell reports its choice through TargetSelectData, which is forwarded as
 * OnSelectSlot only while the trigger object is active in the hierarchy.
 */
using UnityEngine;

public class SoulItemCharSelectWindow : MonoBehaviour
{
    public GameObject   _objectGrid;

    private GameObject  _objectEventTrigger;

    // 콜백 해정할 오브젝트 설정
    private void    SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    // 창닫기
    private void    OnClose()
    {
        _objectGrid.SetActive(false);
    }

    // 창 정보 입력
    private void    SetSoulItemCharSelectWindow(uint _soulItemIndex)
    {
        SoulItemInvenBasic _soulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByIndex(_soulItemIndex);
        if (null == _soulItemInvenBasic)
        {
            if (null != FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData("Not Found SoulItemInvenBasic _soulItemIndex : " + _soulItemIndex, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("SetSoulItemCharSelectGrid", _soulItemInvenBasic);
    }

    // 해당 대상 선택
    private void    TargetSelectData(SoulItemCharSelectGridData _data)
    {
        if (null != _objectEventTrigger && _objectEventTrigger.activeInHierarchy)
        {
            // The card info carries the chosen slot, the character and soul item inventory
            // indices, and battle data converted from the character.
            _objectEventTrigger.SendMessage("OnSelectSlot", new ViewerCardInfo(0, 0, _data._selectSlost, _data._charInvenBasic.GetIndex(), _data._soulItemInvenBasic.GetIndex(), new BattleCharData(GameUtil.ConvertSimpleByCharInven(_data._charInvenBasic)), null, "OnCompleteClose", false));
        }
    }
}
