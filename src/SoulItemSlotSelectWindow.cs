/*
 * Shows one character's three soul item slots and lets the player pick one. Awake creates three
 * icon instances at the configured positions. SetViewrCardInfo fills each icon from the
 * character's item in that slot, or with an empty-slot icon, then enables only the button that
 * matches the slot of the other item. A slot click writes the slot number into the ViewerCardInfo
 * and sends it to the event trigger. SetEventTrigger and SetViewrCardInfo must both run before any
 * click.
 */
using UnityEngine;

public class SoulItemSlotSelectWindow : MonoBehaviour
{
	public GameObject	_objectSlot1Button;
	public GameObject	_objectSlot2Button;
	public GameObject	_objectSlot3Button;

	public Vector3		_slot1Pos;
	public Vector3		_slot2Pos;
	public Vector3		_slot3Pos;
	public Transform	_transIconParent;
	public Vector3		_scaleIconBackground;


    private GameObject      _objectSoulItemSlot1;
	private GameObject		_objectSoulItemSlot2;
	private GameObject		_objectSoulItemSlot3;	
	/// <summary>
	/// Receives OnSelectSlot with the updated viewer info; it is only set through SetEventTrigger.
	/// </summary>
	private GameObject		_objectEventTrigger;
	/// <summary>
	/// Cleared in OnDisable, so SetViewrCardInfo must run again after each reopen before a slot is
	/// clicked.
	/// </summary>
	private ViewerCardInfo	_viewerInfodata;	

	void Awake()
	{
		Transform currTransform = null;

        // The same prefab is instantiated three times; each copy is parented under
        // _transIconParent at its own slot position, with its collider switched off and hidden
        // until data arrives.
        _objectSoulItemSlot1 = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		currTransform = _objectSoulItemSlot1.transform;
		currTransform.parent = _transIconParent;
		currTransform.localPosition = _slot1Pos;
		currTransform.localScale = Vector3.one;
		_objectSoulItemSlot1.SendMessage("OnColliderEnabled", false);
		_objectSoulItemSlot1.SetActive(false);

		_objectSoulItemSlot2 = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		currTransform = _objectSoulItemSlot2.transform;
		currTransform.parent = _transIconParent;
		currTransform.localPosition = _slot2Pos;
		currTransform.localScale = Vector3.one;
		_objectSoulItemSlot2.SendMessage("OnColliderEnabled", false);
		_objectSoulItemSlot2.SetActive(false);

		_objectSoulItemSlot3 = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		currTransform = _objectSoulItemSlot3.transform;
		currTransform.parent = _transIconParent;
		currTransform.localPosition = _slot3Pos;
		currTransform.localScale = Vector3.one;
		_objectSoulItemSlot3.SendMessage("OnColliderEnabled", false);
		_objectSoulItemSlot3.SetActive(false);
	}

	void OnDisable()
	{
		_viewerInfodata = null;
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetViewrCardInfo(ViewerCardInfo _viewerInfo)
	{
		_viewerInfodata = _viewerInfo;

		// All icons are hidden first, so if the character is missing, none is shown.
		_objectSoulItemSlot1.SetActive(false);
		_objectSoulItemSlot2.SetActive(false);
		_objectSoulItemSlot3.SetActive(false);

		CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerInfodata.GetCharInvenIndex());

		if(charInvenBasic != null)
		{
			_objectSoulItemSlot1.SetActive(true);

			SoulItemExtendsData _extendsData1 = charInvenBasic.GetSoulItem1();			

			// A full code of 0 marks an empty slot, which gets the empty icon for that slot number
			// instead of item data.
			if(_extendsData1.GetFullCode() != 0)
			{
				_objectSoulItemSlot1.SendMessage("SetSoulItemExtendsData", charInvenBasic.GetSoulItem1());
				_objectSoulItemSlot1.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}
			else
			{
				//슬롯번호
				_objectSoulItemSlot1.SendMessage("SetEmptyIcon", (int)SoulItemSlotState.SISS_SLOT1);
				_objectSoulItemSlot1.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}

			_objectSoulItemSlot2.SetActive(true);

			SoulItemExtendsData _extendsData2 = charInvenBasic.GetSoulItem2();			
			
			if(_extendsData2.GetFullCode() != 0)
			{
				_objectSoulItemSlot2.SendMessage("SetSoulItemExtendsData", charInvenBasic.GetSoulItem2());
				_objectSoulItemSlot2.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}
			else
			{
				//슬롯번호
				_objectSoulItemSlot2.SendMessage("SetEmptyIcon", (int)SoulItemSlotState.SISS_SLOT2);
				_objectSoulItemSlot2.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}			

			_objectSoulItemSlot3.SetActive(true);

			SoulItemExtendsData _extendsData3 = charInvenBasic.GetSoulItem3();
			
			if(_extendsData3.GetFullCode() != 0)
			{
				_objectSoulItemSlot3.SendMessage("SetSoulItemExtendsData", charInvenBasic.GetSoulItem3());
				_objectSoulItemSlot3.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}
			else
			{
				//슬롯번호
				_objectSoulItemSlot3.SendMessage("SetEmptyIcon", (int)SoulItemSlotState.SISS_SLOT3);
				_objectSoulItemSlot3.SendMessage("SetBackGoundSacle", _scaleIconBackground);
			}
		}
		else
		{
			GameUtil.Log("SoulItemSlotSelectWindow : CharInvenBasic null  Index : " + _viewerInfo.GetCharInvenIndex() );

			// The window deactivates, but the method still goes on to check the other item below.
			gameObject.SetActive(false);
		}

		// The other item's base slot decides the buttons. For slot 2, only button 2 is enabled and
		// gets text 6621, while buttons 1 and 3 are disabled and get text 6620.
		SoulItemInvenBasic	targetSoulItemInven = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_viewerInfodata.GetOtherInvenIndex());
		
		if(targetSoulItemInven != null)
		{
			string currText = LocalTextData.GetLocalText(6621);			
			string otherText = LocalTextData.GetLocalText(6620);

			// A slot value outside the three cases leaves the buttons as they were.
			switch((SoulItemSlotState)targetSoulItemInven.GetBasic()._slot)
			{
				case SoulItemSlotState.SISS_SLOT1: 
					_objectSlot1Button.SendMessage("SetButtonEnable", true);
					_objectSlot1Button.SendMessage("SetText", currText);
					_objectSlot2Button.SendMessage("SetButtonEnable", false);
					_objectSlot3Button.SendMessage("SetButtonEnable", false);					
					_objectSlot2Button.SendMessage("SetText", otherText);	
					_objectSlot3Button.SendMessage("SetText", otherText);		

				break;

				case SoulItemSlotState.SISS_SLOT2: 
					_objectSlot2Button.SendMessage("SetButtonEnable", true);
					_objectSlot2Button.SendMessage("SetText", currText);	
					_objectSlot1Button.SendMessage("SetButtonEnable", false);
					_objectSlot3Button.SendMessage("SetButtonEnable", false);					
					_objectSlot1Button.SendMessage("SetText", otherText);
					_objectSlot3Button.SendMessage("SetText", otherText);						
				break;
								
				case SoulItemSlotState.SISS_SLOT3: 
					_objectSlot3Button.SendMessage("SetButtonEnable", true);
					_objectSlot3Button.SendMessage("SetText", currText);	
					_objectSlot1Button.SendMessage("SetButtonEnable", false);
					_objectSlot2Button.SendMessage("SetButtonEnable", false);					
					_objectSlot1Button.SendMessage("SetText", otherText);		
					_objectSlot2Button.SendMessage("SetText", otherText);						
				break;
			}			
		}
		else
		{
			GameUtil.Log("SoulItemSlotSelectWindow : SoulItemInvenBasic null  Index : " + _viewerInfo.GetOtherInvenIndex() );
			gameObject.SetActive(false);
		}
	}

	public void OnClickSlot1()
	{
		OnSelectSlot((int)SoulItemSlotState.SISS_SLOT1);
	}

	public void OnClickSlot2()
	{
		OnSelectSlot((int)SoulItemSlotState.SISS_SLOT2);
	}

	public void OnClickSlot3()
	{
		OnSelectSlot((int)SoulItemSlotState.SISS_SLOT3);	
	}

	void OnSelectSlot(int _slot)
	{
	   // SetCount stores the chosen slot number on the shared viewer info, which is then passed
	   // as-is to the trigger.
	   _viewerInfodata.SetCount(_slot);

		_objectEventTrigger.SendMessage("OnSelectSlot", _viewerInfodata);
	}
}
