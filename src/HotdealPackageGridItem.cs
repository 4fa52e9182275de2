using UnityEngine;

/// <summary>
/// One pooled row in the offer list. It can be bound to an offer, marked as selected or not, or
/// shown as an empty slot.
/// </summary>
public class HotdealPackageGridItem : MonoBehaviour
{
    public GameObject		_objectButton;						//< 테두리 버튼 gameObject
    public GameObject		_objectIconSprite;					//< 아이콘 스프라이트 gameObject
    public GameObject		_objectSprite;						//< 배경 스프라이트 gameObject
    public GameObject		_objectTitle;						//< title text gameObject
    public GameObject		_objectRemainSec;					//< 남은 시간 text gameObject
    public GameObject		_objectDisable;						//< 선택되지 않았을 때 on 할 gameObject
    public GameObject		_objectEmpty;						//< 비었다는 것을 표시하기 위한 gameObject

    public Color			_normalColorTop;					//< 사용되지 않는 상태일 때
    public Color			_normalColorBot;					//< 사용되지 않는 상태일 때
    public Color			_warningColorTop;					//<기간이 얼마 안남았을 때
    public Color			_warningColorBot;					//<기간이 얼마 안남았을 때

    /// <summary>
    /// Keeps the last selected index even while no offer is bound, so a later binding shows the
    /// right selection state.
    /// </summary>
    uint					_selectIndex;						//< 선택된 위치 정보
    HotdealPackageBasic		_basic;								//< 이 grid로 표현될 정보가 가지고 있는 basic
    GameObject				_objectEventTrigger;				//< event가 발생되면 호출되는 gameObject

    void SetHotdealPackageBasic(HotdealPackageBasic _hotdealPackageBasic)
    {
        _basic						= _hotdealPackageBasic;
        if (_basic == null)
        {
            GameUtil.Log("HotdealPackageGridItem.SetHotdealPackageBasic() - HotdealPackageBasic is null");
            return;
        }

        _objectEmpty.SetActive				(false);
        _objectButton.SetActive				(true);
        _objectSprite.SetActive				(true);
        _objectIconSprite.SetActive			(true);

        _objectTitle.SendMessage			("SetText"						, _basic.GetSimpleTitle() );
        _objectSprite.SendMessage			("SetSpriteColor"				, _basic._backgroundColor );
        _objectIconSprite.SendMessage		("ChangeSpriteByPath"			, _basic._iconPath ); 
        _objectRemainSec.SendMessage		("SetHotdealPackageTimeState"	, _basic);

        // Reapplies the stored selection so a recycled row does not carry over the highlight of
        // the offer it showed before.
        OnSelectItem(_selectIndex);
    }

    //< event를 처리하는 GameObject 등록
    public void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger				= _object;
    }

    //< on_click이벤트(버튼)
    public void OnClickButton()
    {
        if( _basic == null )
            return;

        // Without an event trigger set through SetEventTrigger, this call has nowhere to go.
        _objectEventTrigger.SendMessage("OnSelectItem", _basic);
    }

    //< 선택된 item을 알림 받을 때
    void OnSelectItem(uint _index)
    {
        _selectIndex				= _index;

        // The index is still stored when no offer is bound, so it can be applied on the next
        // binding.
        if( _basic == null )
            return;

        _objectDisable.SetActive	(_basic._index != _selectIndex);
    }

    //< 비어있다는 표시
    void SetEmpty()
    {
        // Clearing the offer makes clicks and selection updates do nothing until a new offer is
        // bound.
        _basic						= null;

        _objectButton.SetActive		(false);
        _objectIconSprite.SetActive	(false);
        _objectSprite.SetActive		(false);
        _objectDisable.SetActive	(false);
        _objectEmpty.SetActive		(true);
    }
}
