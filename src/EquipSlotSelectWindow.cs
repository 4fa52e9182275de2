/*
 * Shows a character's name, level, star sprite and two equipment slots, and reports which slot was
 * clicked. Awake creates two equipment icons at fixed positions. SetViewrCardInfo stores the
 * ViewerCardInfo, fills the title, and shows an icon for each slot whose code resolves to
 * equipment, or that slot's empty placeholder otherwise. A slot click writes 1 or 2 into the
 * stored info and sends it to the event trigger as OnSelectSlot.
 */
using UnityEngine;

public class EquipSlotSelectWindow : MonoBehaviour
{
	public GameObject _objectTitle;
	public UILabel _labelName;
	public UILabel _labelLevel;
	public UISprite _spriteStar;

	public GameObject _objectEmpty1;
	public GameObject _objectEmpty2;

	public Vector3 _slot1Pos;
	public Vector3 _slot2Pos;

	public Transform _transIconParent;

	private GameObject _objectEquipSlot1;
	private GameObject _objectEquipSlot2;
	private GameObject _objectEventTrigger;

	private ViewerCardInfo _viewerInfodata;

	// 별 이미지
	private string _iconStarSilver = "icon_star_silver";
	private string _iconStarGold = "icon_star_gold";
	private string _iconStarViolet = "icon_star_violet";

	void Awake ()
	{
		Transform trans;

		_objectEquipSlot1 = Instantiate( Resources.Load( "Prefabs/Icon/EquipIcon" , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
	    trans = _objectEquipSlot1.transform;
		trans.parent = _transIconParent;
		trans.localPosition = _slot1Pos;
		trans.localScale = Vector3.one;
		_objectEquipSlot1.SendMessage( "OnColliderEnabled" , false );
		// Both icons start hidden until SetViewrCardInfo finds equipment for their slot.
		_objectEquipSlot1.SetActive( false );

		_objectEquipSlot2 = Instantiate( Resources.Load( "Prefabs/Icon/EquipIcon" , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
		trans = _objectEquipSlot2.transform;
		trans.parent = _transIconParent;
		trans.localPosition = _slot2Pos;
		trans.localScale = Vector3.one;
		_objectEquipSlot2.SendMessage( "OnColliderEnabled" , false );
		_objectEquipSlot2.SetActive( false );
	}

	void OnDisable()
	{
		// The stored info is cleared on disable, so a SetViewrCardInfo call must come before the
		// slot handlers run again.
		_viewerInfodata = null;
	}

	private void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}

	private void SetViewrCardInfo( ViewerCardInfo _viewerInfo )
	{
		_viewerInfodata = _viewerInfo;

		SetTitle();

		// Every call first resets both slots to empty, so nothing from the previous character
		// stays visible.
		_objectEmpty1.SetActive( true );
		_objectEmpty2.SetActive( true );
        _objectEquipSlot1.SetActive( false );
        _objectEquipSlot2.SetActive( false );

        CharInvenBasic _equipBasic = CharInvenManager.GetCharInvenByIndex( _viewerInfo.GetCharInvenIndex() );
		if( _equipBasic != null )
		{
			EquipmentBasic _basic = null;

			// A slot code of 0 means no equipment. A non-zero code with no equipment record is
			// only logged, and the slot stays empty.
			if( _equipBasic.GetSlot1() != 0 )
			{
                _basic = EquipmentInfoData.GetEquipmentByCode( _equipBasic.GetSlot1() );
                if( _basic != null )
                {
                    _objectEmpty1.SetActive(false);
                    _objectEquipSlot1.SetActive(true);
                    _objectEquipSlot1.SendMessage("SetEquipmentBasic", _basic);
                    _objectEquipSlot1.SendMessage("SetEquipmentGrade");

                }
                else
                {
                    GameUtil.Log( "_equipBasic null Code : " + _equipBasic.GetSlot1() );
                }
			}

			if( _equipBasic.GetSlot2() != 0 )
			{
                _basic = EquipmentInfoData.GetEquipmentByCode( _equipBasic.GetSlot2() );
                if( _basic !=null  )
                {
                    _objectEmpty2.SetActive(false);
                    _objectEquipSlot2.SetActive(true);
                    _objectEquipSlot2.SendMessage("SetEquipmentBasic", _basic);
                    _objectEquipSlot2.SendMessage("SetEquipmentGrade");
                }
                else
                {
                    GameUtil.Log( "_equipBasic null Code : " + _equipBasic.GetSlot2() );
                }
			}
		}
		else
		{
			GameUtil.Log( "EquipSlotSelectWindow : CharInvenBasic null  Index : " + _viewerInfo.GetCharInvenIndex() );
			// Without an inventory record for the index, the window deactivates itself.
			this.gameObject.SetActive( false );
		}
	}

	public void OnClickSlot1()
	{
		// SetCount carries the slot number, 1 or 2, to the receiver of OnSelectSlot.
		_viewerInfodata.SetCount( 1 );
		OnSelectSlot();
	}

	public void OnClickSlot2()
	{
		_viewerInfodata.SetCount( 2 );
		OnSelectSlot();
	}

	private void OnSelectSlot()
	{
		_objectEventTrigger.SendMessage( "OnSelectSlot" , _viewerInfodata );
	}

	private void SetTitle()
	{
        BattleCharData _battleData = _viewerInfodata.GetBattleCharData();
        CharBasic _char = _battleData.GetChar();

        _labelName.text = _char._name;
		// The level label joins local text 1121 and the level with no separator.
		_labelLevel.text = string.Format("{0}{1}" , LocalTextData.GetLocalText( 1121 ) ,_battleData.GetLevel() );

        string _star = string.Empty;
        // VIOLET gets the violet star and NORMAL_1 or NORMAL_2 the gold one; any other grow type
        // gets the silver one.
        if (_char._growType == (int)eGrowType.VIOLET)
        {
            _star = _iconStarViolet;
        }
        else if (_char._growType == (int)eGrowType.NORMAL_2 || _char._growType == (int)eGrowType.NORMAL_1)
        {
            _star = _iconStarGold;
        }
        else
        {
            _star = _iconStarSilver;
        }

        // The star count is appended to the base name. For example, a gold character with _star 4
        // gets icon_star_gold4, which MakePixelPerfect then sizes the sprite to.
        _spriteStar.spriteName = _star + _char._star;
		_spriteStar.MakePixelPerfect();

		_objectTitle.SendMessage( "Sort" );
	}

}
