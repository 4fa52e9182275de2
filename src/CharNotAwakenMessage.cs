/*
 * Shows a popup listing the growth materials and gold a character needs, each row giving required
 * and owned counts, with the required count in red when the owned count falls short. Enabling the
 * object registers it with BackButtonManager, and disabling or destroying it unregisters it.
 * SetDontAwakenMessageBox fills the rows and sends ActiveProcess to its own object. HidePopup
 * hides the background and rows and sends InActiveProcess; _isHideProcess blocks repeated hides
 * until the box is filled again or the object is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
public class CharNotAwakenMessage : MonoBehaviour
{
    #region // 아이템 타입
    /// <summary>
    /// Selects count formatting in itemListString: gold gets digit grouping, other items plain
    /// digits.
    /// </summary>
    public enum ItemType
    {
        E_STONE = 0,
        E_GOLD,
        E_MAX
    }
    #endregion // 아이템 타입

    #region // METHODS

    #region // METHODS : UNITY METHODS

    void OnDestroy()
    {
        StopAllCoroutines();
        BackButtonManager.CloseWindow( gameObject );
    }

    void OnEnable()
    {
        BackButtonManager.OpenWindow( gameObject );
    }

    void OnDisable()
    {
        // Resets the hide guard so HidePopup works again after the object is re-enabled.
        _isHideProcess = false;
        StopAllCoroutines();
        BackButtonManager.CloseWindow( gameObject );
    }

    #endregion // METHODS : UNITY METHODS

    #region // METHODS : BUTTON ACTIONS

    public void OnClose()
    {
        HidePopup();
    }

    public void OnGlobal()
    {
        HidePopup();
    }

    #endregion // METHODS : BUTTON ACTIONS

    #region // PUBLIC METHODS

    private void HidePopup()
    {
        if ( _isHideProcess == true )
        {
            return;
        }

        _isHideProcess = true;
        _background.SetActive( false );
        // Components on this same object receive this message by name through SendMessage.
        gameObject.SendMessage( "InActiveProcess" );
        ItemObjectDontActive();
    }
    #endregion // PUBLIC METHODS

    #region // METHODS : ACTIONS

    private void ItemObjectDontActive()
    {
        // Hides every row in each list, whatever the number of resources shown last time.
        for ( int i = 0; i < ItemName.Count; i++ )
        {
            ItemName[ i ].SetActive( false );
        }
        for ( int i = 0; i < ItemCount.Count; i++ )
        {
            ItemCount[ i ].SetActive( false );
        }
        for ( int i = 0; i < ItemOwnCount.Count; i++ )
        {
            ItemOwnCount[ i ].SetActive( false );
        }
        for ( int i = 0; i < Itemicon.Count; i++ )
        {
            Itemicon[ i ].SetActive( false );
        }
    }

    /// <summary>
    /// 각성 재료 아이템 말풍선을 보여줌.
    /// </summary>
    public void SetDontAwakenMessageBox( CharInvenBasic selectCharInveBasic )
    {
        _isHideProcess = false;
        _background.SetActive( true );
        ItemObjectDontActive();
        // Any running process is stopped and the color set to 0 before the rows are refilled;
        // ActiveProcess at the end is sent with _fadeEffectSec.
        gameObject.SendMessage( "StopAllProcess" );
        gameObject.SendMessage( "SetColor", 0.0f );
        CharGrowthBasic grothInfo = selectCharInveBasic.GetGrowthInfo();

        //혹시 몰라 방어로직
        if ( grothInfo.GetGrowthResourceList().Count == 0 )
        {
            // The fallback uses the next character code's growth info, including the gold value
            // read below.
            charBasic = CharInfoData.GetCharBasicByCode( selectCharInveBasic.GetCharBasic()._nextCharCode );
            grothInfo = charBasic._growthInfo;
        }
        _requireResourceList = grothInfo.GetGrowthResourceList();



        int i = 0;
        // Rows are filled in order, one per required resource.
        for ( ; i < _requireResourceList.Count; i++ )
        {

            ItemName[ i ].SetActive( true );
            ItemCount[ i ].SetActive( true );
            ItemOwnCount[ i ].SetActive( true );
            Itemicon[ i ].SetActive( true );
            SetGrowthItem( ItemName[ i ], ItemCount[ i ].GetComponent<UILabel>(), ItemOwnCount[ i ], Itemicon[ i ], _requireResourceList[ i ]._code, _requireResourceList[ i ]._count );
            ItemCount[ i ].transform.parent.SendMessage( "Sort" );
        }
        // After the loop i equals the resource count, so gold goes in the row after the last
        // resource: two resources fill rows 0 and 1 and gold uses row 2. Each list therefore needs
        // at least one more entry than there are resources.
        SetGold( ItemName[ i ], ItemCount[ i ].GetComponent<UILabel>(), ItemOwnCount[ i ], Itemicon[ i ], grothInfo._growGoldValue );
        ItemCount[ i ].transform.parent.SendMessage( "Sort" );
        gameObject.SendMessage( "ActiveProcess", _fadeEffectSec );
    }

    private void SetGrowthItem( GameObject itemName, UILabel itemCount, GameObject ItemOwnCount, GameObject itemicon, int itemcode, int itemcount )
    {
        // Every row's name label is placed at a fixed local x of -245.
        itemName.transform.localPosition = new Vector3( -245, 0, 0 );
        ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode( itemcode );
        // The owned count comes from the resource inventory and decides the red or white color
        // below.
        int ownitemCount = ItemInvenManager.GetItemInvenCountByCode( ( int )E_ITYPE.E_ITEM_RESOURCES, itemcode );

        itemName.GetComponent<UILabel>().text = resourcesBasic._nameNoneBB;
        itemListString( itemCount, itemcount, ownitemCount, ItemType.E_STONE );
        ItemOwnCount.GetComponent<UILabel>().text = OwnitemcountText( ownitemCount );
        itemicon.SendMessage( "ChangeSpriteByPath", resourcesBasic._imageBigIcon );
    }

    private void SetGold( GameObject itemName, UILabel itemCount, GameObject ItemOwnCount, GameObject goldicon, int growgold )
    {
        // This row was hidden by ItemObjectDontActive and the loop did not reach it, so it is
        // shown here.
        itemName.SetActive( true );
        itemCount.gameObject.SetActive( true );
        ItemOwnCount.SetActive( true );
        goldicon.SetActive( true );

        itemName.transform.localPosition = new Vector3( -245, 0, 0 );
        itemName.GetComponent<UILabel>().text = LocalTextData.GetLocalText( 23 );
        itemListString( itemCount, growgold, UserDataManager.UserData.GetGold(), ItemType.E_GOLD );
        ItemOwnCount.GetComponent<UILabel>().text = OwnitemcountText( UserDataManager.UserData.GetGold() );
        goldicon.SendMessage( "ChangeSpriteByPath", ElementResourceData.GetElementResourceUiImagePath( 7, ( int )E_ELEMENT_RESOURCE_WORKINGTYPE.BIG, 0 ) );
    }
    private void itemListString( UILabel itemCountLabel, int itemcount, int ownitemcount, ItemType itemtype )
    {
        
        string template = LocalTextData.GetLocalText( 462 );
        string stringnumber = itemcount.ToString();
        if ( itemtype == ItemType.E_GOLD )
        {
            // For example, 1500000 becomes "1,500,000" under a culture that groups digits with
            // commas.
            stringnumber = string.Format( "{0:n0}", itemcount );
        }
        itemCountLabel.text = template.Replace( "@", stringnumber );
        // Owning exactly the required amount keeps white; only a shortfall turns the count red.
        if ( ownitemcount < itemcount )
        {
            itemCountLabel.color = Red;
        }
        else
            itemCountLabel.color = White;
    }

    private string OwnitemcountText( int ownitemcount )
    {
        // Local text 463 with its "@" replaced by the owned count.
        string template = LocalTextData.GetLocalText( 463 );
        return template = template.Replace( "@", ownitemcount.ToString() );
    }
    

    #endregion // METHODS : ACTIONS

    #endregion // METHODS

    #region // VARIABLES
    public float _fadeEffectSec;
    /// <summary>
    /// Set by HidePopup, cleared by OnDisable and SetDontAwakenMessageBox.
    /// </summary>
    bool _isHideProcess;
    public GameObject _background;
    public List<GameObject> ItemName;
    public List<GameObject> ItemCount; // NeedItemCount
    public List<GameObject> ItemOwnCount; // OwnItemCount
    public List<GameObject> Itemicon;
    /// <summary>
    /// Kept after filling, so it holds the list for the last character shown.
    /// </summary>
    public List<CharGrowthResource> _requireResourceList;
    [SerializeField]
    private Color Red = new Color();
    [SerializeField]
    private Color White = new Color();
    CharBasic charBasic;
    #endregion // VARIABLES
}
