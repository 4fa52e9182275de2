/*
 * Hot deal package shop window. On enable it hides the package detail view and the grid, then
 * fills the grid with HotDealManager's current package list. Scroll arrows appear only when the
 * list is longer than the on-screen count. The other handlers rebuild the shop, open the detail
 * view for one package, or ask the grid to refresh all its items after a purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class HotdealPackageWindow : MonoBehaviour
{
    public GameObject _objectHotDealPackage;
    public GameObject _objectGrid;
    public GameObject _objectItemListPanel;

    public GameObject[] _objectScrollArrow;

    // 스크린에 나타날 핫딜 패키지 개수
    int _screenMaxCount = 7;


    public void OnClickClose()
    {
        // Sent to this GameObject, so every component on it with an OnClose method receives it.
        gameObject.SendMessage("OnClose");
    }

    void OnEnable()
    {
        _objectHotDealPackage.SetActive(false);
        _objectGrid.SetActive(false);

        SetHotdealPackageShop();
    }

    void SetHotdealPackageShop()
    {
        List<HotdealPackageBasic> _hotdealPackageBasicList = HotDealManager.GetHotDealPackageBasicList();

        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("Initialize", _hotdealPackageBasicList);

        for (int i = 0; i < _objectScrollArrow.Length; i++)
        {
            if (_objectScrollArrow[i] != null)
            {
                // Arrows show only above the limit: 8 packages turn them on, 7 or fewer turn them
                // off. Each shown arrow is also given the item list panel.
                if (_hotdealPackageBasicList.Count > _screenMaxCount)
                {
                    _objectScrollArrow[i].SetActive(true);
                    _objectScrollArrow[i].SendMessage("SetAutoCloseParent", _objectItemListPanel);
                }
                else
                {
                    _objectScrollArrow[i].SetActive(false);
                }
            }
        }
    }

    void CheckHotdealShopChange()
    {
        // Rebuilds the grid and arrows from a fresh list.
        SetHotdealPackageShop();
    }

    void OpenWindow(HotdealPackageBasic _basic)
    {
        _objectHotDealPackage.SetActive(true);
        // The detail view is activated before the package is sent, so it is active when
        // SetHotdealPackage arrives.
        _objectHotDealPackage.SendMessage("SetHotdealPackage", _basic);
    }

    void BuyCompleteUpdate()
    {
        _objectGrid.SendMessage("UpdateAllItem");
    }
}
