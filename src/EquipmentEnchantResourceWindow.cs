/*
 * A window for enchant resources. Awake finds the shop modal and creates a hidden resource viewer
 * under the given parent. Picking a grid item shows the viewer with that resource and its owned
 * count. Disabling the window hides both the viewer and the grid, and SelectWindow clears the
 * selection and shows the grid again. The shop button opens the shop in enchant mode at index 0.
 */
using UnityEngine;

public class EquipmentEnchantResourceWindow : MonoBehaviour 
{
    public GameObject       _objectInvenGrid;
    public Transform        _transformViewerParent;
    
    private GameObject      _objectShop;
    private GameObject      _objectResourceViewer;
    
    ItemInvenBasic          _selectInvenBasic;
    ResourcesBasic          _selectResourcesBasic;
	
    void Awake()
    {
        // Awake relies on FindObjectManager.instance already existing.
        _objectShop             = FindObjectManager.instance.GetObject("ShopWindow - Modal");
        
        _objectResourceViewer   = GameUtil.GetPrefabs("Prefabs/ViewerGUI/ResourcesViewer"
        , _transformViewerParent) as GameObject;
        _objectResourceViewer.SetActive(false);
    }
    
    void OnDisable()
    {
        if(_objectResourceViewer != null)
            _objectResourceViewer.SetActive(false);
    
        _objectInvenGrid.SetActive(false);
    }
    
    void SelectWindow()
    {
        _selectResourcesBasic = null;
        _objectInvenGrid.SetActive(true);
    }
    
    void UnSelectWindow()
    {
    
    }
    
    void OnGridItemSelect(ResourcesBasic _resourceBasic)
    {
        _selectResourcesBasic = _resourceBasic;
        
        _objectResourceViewer.SetActive(true);
        _objectResourceViewer.SendMessage("SetResourcesBasic", _selectResourcesBasic);
        int _count = 0;
        
        // The owned count stays 0 when the resource is not in the inventory.
        _selectInvenBasic = ItemInvenManager.GetItemInvenByCode(_selectResourcesBasic._code
        , (int)ItemType.IT_RESOURCES );
        
        if(_selectInvenBasic != null)
        {
            _count = _selectInvenBasic.GetCount();
        }
        
        _objectResourceViewer.SendMessage("SetItemCount", _count);
    }
    
    public void OnClickEnchantShop()
    {
        int _index = 0;
        _objectShop.SetActive(true);
        _objectShop.SendMessage("CreateEnchantShop");
        _objectShop.SendMessage("CurrentSelectIndex", _index);
    }
}
