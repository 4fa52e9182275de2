/*
 * Base behaviour for festival package popups. OpenWindow and OpenWindowModal store the festival
 * data that all goods, magic value and free goods lookups read, then set the close button and
 * daily re-show check for the chosen mode. Subclasses call the base first, so _festivalBasic is
 * set before they read goods. Closing reaches OnClose by SendMessage; it may record that the popup
 * should not reappear and then calls FestivalManager.ShowPopup.
 */
using UnityEngine;

public class PackageWindowBase : MonoBehaviour
{
    public string _npcName;
    public GameObject _objectNpc;
    public GameObject _objectCloseBtn;
    public GameObject _objectDayReShowCheck;

    protected GameObject _objectOwner;
    protected FestivalDataBasic _festivalBasic = null;
    
    private bool _isReShowButton = false;

    void Awake()
    {
        Init();
    }

    public void OnClickClose()
    {
        if (gameObject != null)
        {
            // Sent by name, so every component on this object that has OnClose receives it,
            // including subclass overrides.
            gameObject.SendMessage("OnClose");
        }
    }

    public void OnClickPolicies()
    {
        PurchaseManager.Instance.OnShopPolicies();
    }

    public void OnClickReShow()
    {
        if (_festivalBasic == null)
        {
            return;
        }

        PackageManager.SetNotReShow(_festivalBasic._index);
        OnClickClose();
    }

    public virtual void Init()
    {
        InitNpc();
    }

    public virtual void OpenWindow(FestivalDataBasic _basic)
    {
        _festivalBasic = _basic;

        if (_festivalBasic == null)
        {
            return;
        }

        SetModalUI(false);
    }

    public virtual void OpenWindowModal(FestivalDataBasic _basic)
    {
        _festivalBasic = _basic;

        if (_festivalBasic == null)
        {
            return;
        }

        SetModalUI(true);
    }

    public virtual void OnBuyComplete()
    {
        PackageManager.IsPurchasePackage = true;
    }

    /// <summary>
    /// 윈도우가 닫힐 때
    /// </summary> 
    public virtual void OnClose()
    {
        if (_festivalBasic == null)
            return;

        // Newbie and power-up attendance popups return here: they neither record not-re-show nor
        // call ShowPopup.
        switch ((FestivalPackageType)_festivalBasic._popupType)
        {
            case FestivalPackageType.FPT_NEWBIE_ATTENDANCE:
            case FestivalPackageType.FPT_POWERUP_ATTENDANCE:
                return;
        }

        // A non-zero _popupShowTerm makes every ordinary close record not-re-show.
        if(_festivalBasic._popupShowTerm != 0)
        {
            PackageManager.SetNotReShow(_festivalBasic._index);
        }
        
        FestivalManager.Instance.ShowPopup();
    }

    protected void SetOwnerWindow(GameObject _owner)
    {
        _objectOwner = _owner;
    }

    /// <summary>
    /// Slots 0 to 7 map to _goodsIndex1 to _goodsIndex8, and any other slot gives -1. It reads
    /// _festivalBasic, so a window must have been opened with non-null data.
    /// </summary>
    protected int GetGoodsIndex(int _packageIndex)
    {
        switch (_packageIndex)
        {
            case 0:
                return _festivalBasic._goodsIndex1;
            case 1:
                return _festivalBasic._goodsIndex2;
            case 2:
                return _festivalBasic._goodsIndex3;
            case 3:
                return _festivalBasic._goodsIndex4;
            case 4:
                return _festivalBasic._goodsIndex5;
            case 5:
                return _festivalBasic._goodsIndex6;
            case 6:
                return _festivalBasic._goodsIndex7;
            case 7:
                return _festivalBasic._goodsIndex8;
            default:
                return -1;
        }
    }

    protected int GetMagicValueIndex( int _packageIndex )
    {
        switch( _packageIndex )
        {
            case 0:
                return _festivalBasic._magicValue1;
            case 1:
                return _festivalBasic._magicValue2;
            case 2:
                return _festivalBasic._magicValue3;
            case 3:
                return _festivalBasic._magicValue4;
            case 4:
                return _festivalBasic._magicValue5;
            case 5:
                return _festivalBasic._magicValue6;
            case 6:
                return _festivalBasic._magicValue7;
            case 7:
                return _festivalBasic._magicValue8;
            default:
                return -1;
        }
    }

    protected int GetFreeGoodsIndex(int _packageIndex)
    {
        switch(_packageIndex)
        {
            case 0:
                return _festivalBasic._freeGoodsIndex1;
            default:
                return -1;
        }
    }

    void OnDisable()
    {
        _objectOwner = null;

        // After the first disable, SetModalUI lets the re-show check follow the modal flag.
        _isReShowButton = true;
    }

    private void InitNpc()
    {
        if(_objectNpc != null)
        {
            _objectNpc.SetActive(true);
            _objectNpc.SendMessage("SetNpc", _npcName);
        }
    }

    private void SetModalUI(bool _isModal)
    {
        if (_objectCloseBtn != null)
        {
            _objectCloseBtn.SetActive(_isModal);
        }

        if(_objectDayReShowCheck != null)
        {
            // Before any disable _isReShowButton is false, so the check stays hidden; after that
            // it shows only for modal opens. A non-zero show term then hides it regardless.
            _objectDayReShowCheck.SetActive((!_isReShowButton) ? _isReShowButton : _isModal);            
        }

        if (_festivalBasic._popupShowTerm != 0 && _objectDayReShowCheck != null)
        {
            _objectDayReShowCheck.SetActive(false);
        }
    }

    private void SetReShowButton(bool _isReShow)
    {
        _isReShowButton = _isReShow;
    }
}
