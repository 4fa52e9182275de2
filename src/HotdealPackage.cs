/*
 * Shows one hotdeal package in detail. SetHotdealPackage sends the title, npc, remaining time, buy
 * button and background color to child objects, then lays out one item cell per entry in the
 * package's _basicList. CreateItemList instantiates only the missing cells, so the pool grows but
 * never shrinks, and surplus cells are deactivated. The row is centered by shifting the item
 * parent.
 */
using System.Collections.Generic;

using UnityEngine;

public class HotdealPackage : MonoBehaviour
{
    public GameObject				_objectTitle;					//< 상단 title gameObject
    public GameObject				_objectRemainTime;				//< 하단 남은시간 gameObject
    public GameObject				_objectBuyButton;				//< 하단 구매버튼 gameObject
    public GameObject				_objectSprite;					//< 배경 스프라이트 gameObject
    public GameObject				_objectNpc;						//< npc gameObject
    public Transform				_transformItemParent;			//< 아이템 parent
    public Vector3					_itemParentPos;					//< 아이템 parent 위치

    HotdealPackageBasic				_basic;							//< 표시될 hotdeal package basic

    public float					_itemDistance 						= 120;					//< 일렬로 정렬될 아이템 간격
    public Vector3					_itemScale							= Vector3.one;			//< item 전체 스케일
    private	List<GameObject>		_objectItemList						= new List<GameObject>();

    void SetHotdealPackage(HotdealPackageBasic _hotdealPackageBasic)
    {
        _basic								= _hotdealPackageBasic;

        // A null package stops here, so the children and item cells keep their previous contents.
        if (_basic == null)
            return;

        _objectTitle.SendMessage			("SetText"				, _basic.GetMAXTitle());
        _objectNpc.SendMessage				("SetNpc"				, _basic._npc);
        _objectRemainTime.SendMessage		("SetHotdealPackageTimeState"	, _basic);
        _objectBuyButton.SendMessage		("SetHotdealPackageButton"	, _basic);
        _objectSprite.SendMessage			("SetSpriteColor"		, _basic._backgroundColor);

        CreateItemList();
        for (int index = 0; index < _objectItemList.Count; ++index)
        {
            if (index < _basic._basicList.Count)
            {
                _objectItemList[index].SetActive(true);
                _objectItemList[index].SendMessage("SetHotdealPackageItem", _basic._basicList[index]);
            }
            else
                _objectItemList[index].SetActive(false);
        }
    }

    void CreateItemList()
    {
        // New cells are created only when the package has more items than the pool.
        if ( _basic._basicList.Count > _objectItemList.Count )
        {
            for(int index = _objectItemList.Count, count = _basic._basicList.Count; index < count; ++index)
            {
                var loadObject				= Resources.Load("Prefabs/HotdealPackageWindow/HotdealPackageItem", typeof(GameObject)) as GameObject;
                GameObject _throwItem		= GameObject.Instantiate(loadObject, Vector3.zero, Quaternion.identity) as GameObject;
                Transform _transform		= _throwItem.transform;
                _transform.parent			= _transformItemParent;
                _transform.localScale		= _itemScale;
                // Cells sit in a row, for example 0, 120 and 240 with the default spacing.
                _transform.localPosition	= new Vector3( index * _itemDistance, 0, 0 );
                _throwItem.SetActive(false);

                _objectItemList.Add(_throwItem);
            }
        }

        // With 3 items this gives (2*120)*0.5 = 120, so the parent moves to x -120 and the items
        // sit at -120, 0 and 120. The y and z values come from _itemParentPos.
        float halfDistance	= ( (_basic._basicList.Count - 1) * _itemDistance ) * 0.5f;
        _transformItemParent.localPosition	= new Vector3( -halfDistance, _itemParentPos.y, _itemParentPos.z );
    }

    public void OnClickPolicies()
    {
        // Opens the shop policies through the purchase manager.
        PurchaseManager.Instance.OnShopPolicies();
    }
}
