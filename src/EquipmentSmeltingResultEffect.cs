/*
 * Hosts the smelting result effect, its OK and retry buttons, and a currency icon.
 * SetEffectEquipSmeltingResult hides both buttons and reuses or creates the effect prefab as a
 * child. It restarts the effect, hands it this object and the result data, then shows the resource
 * that the starting equipment's smelting needs. The callback methods pass close, completion and
 * repeat-success messages on to the object stored by SetEventTrigger. OnEnable and OnDisable
 * register and unregister the window with BackButtonManager.
 */
using UnityEngine;

///
///  class : EquipmentSmeltingResultEffect
///
public class EquipmentSmeltingResultEffect : MonoBehaviour
{
	/// public
	public Transform      _buttonParent;
	public Transform      _currencyParent;
	/// <summary>
	/// Local position of the currency button under _currencyParent, applied once when the button is
	/// created.
	/// </summary>
	public Vector3        _currencyPos;

	public GameObject     _objectOkButton;
	public GameObject     _objectRetryButton;

	public UILabel        _labelGold;
	public UILabel        _labelUserGold;
	public Color          _normalGoldTop;
	public Color          _normalGoldBot;
	public Color          _voidGoldTop;
	public Color          _voidGoldBot;

	/// <summary>
	/// Offset for the button row when only OK is shown; when retry is shown too, the row is reset
	/// to zero.
	/// </summary>
	public Vector3        _normalPos = new Vector3(-130.0f, 0.0f, 0.0f);

	/// private, protected
	private GameObject    _objectComposeEff        = null;
	private GameObject    _eventTrigger            = null;
	private GameObject    _objectCurrency          = null;

	///////////////////////////////////////////////////////////////////////////
	///
	///  1. SetEventTrigger
	///      
	void SetEventTrigger (GameObject _object)
	{
		_eventTrigger = _object;
	}

	#region BackButtonManager

    void OnEnable()
    {
		BackButtonManager.OpenWindow(gameObject);
    }

    void OnDisable()
    {
		// When this check is true, the effect is not hidden and CloseWindow is not called for this
		// object.
		if (LoadingManager.IsNotChangeLevel() == true) return;

		if(_objectComposeEff != null)   _objectComposeEff.SetActive(false);

		BackButtonManager.CloseWindow(gameObject);
    }

	#endregion

	///////////////////////////////////////////////////////////////////////////
	///
	///  1. SetEffectEquipSmeltingResult
	///      
	void SetEffectEquipSmeltingResult (EquipSmeltingResultData _data)
	{		
		_objectOkButton.SetActive(false);
		_objectRetryButton.SetActive(false);

		// Deactivating before reactivating lets a reused effect object go through its disable and
		// enable callbacks again.
		if(_objectComposeEff != null)   _objectComposeEff.SetActive(false);

		GetObjectEffect();

		if (_objectComposeEff != null)
		{		
			_objectComposeEff.SetActive(true);
			// The effect gets this object as its event trigger before it receives the result data.
			_objectComposeEff.SendMessage("SetEventTrigger", gameObject);
			_objectComposeEff.SendMessage("SetSmeltingRuneEffect", _data);
		}

		// 하단 이펙트.
		SmeltingBasic _smeltingBasic = EquipmentInfoData.GetSmeltingBasicByIndex( _data.GetStartBasic()._mainBasic._smeltingIndex );
		if (_smeltingBasic != null)
		{
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode( _smeltingBasic._necessaryResourceIndex );
			if (_resourceBasic != null)
			{
				SetCurrencyIcon(6, _resourceBasic._code);
			}
		}	
	}

	void SetCurrencyIcon (int _elementType, int _elementCode)
	{
		if(_objectCurrency == null)
		{
			// The currency button is created on the first result only; later results reuse it and
			// just resend its code and type.
			_objectCurrency = Instantiate( Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			_objectCurrency.transform.parent        = _currencyParent;
			_objectCurrency.transform.localScale    = Vector3.one;
			_objectCurrency.transform.localPosition = _currencyPos;
		}

		_objectCurrency.SetActive(true);
		_objectCurrency.SendMessage("SetCurrencyElementCode", _elementCode);
		_objectCurrency.SendMessage("SetCurrencyElementType", _elementType);
	}


	void GetObjectEffect ()
	{
		if(_objectComposeEff == null)
		{
			// Created once and kept as a child of this transform; later calls reuse it.
			_objectComposeEff = GameUtil.GetPrefabs("Prefabs/Effect/EquipmentSmelting_eff", transform);
			_objectComposeEff.transform.localPosition = Vector3.zero;
		}
	}

	public void OnClose ()
	{
		if(_objectComposeEff == null)     return;
		// Close is forwarded only while the effect object itself is active.
		if(_objectComposeEff.activeSelf)  _objectComposeEff.SendMessage("OnClose");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  에니메이션 관련 부분.
	///   
	void OnCloseResultEffect ()
	{
		// Deactivating first runs OnDisable before the trigger is told the effect has closed.
		gameObject.SetActive(false);
		if(_eventTrigger != null)
		{	
			_eventTrigger.SendMessage("OnCloseSmeltingResultEffect");	
		}
	}

	void OnCompleteEffect ()
	{
		if(_eventTrigger != null)
		{	
			_eventTrigger.SendMessage("CheckOnCompleteEffect");	
		}
	}

	void SetButtonByNextAble (bool _isAble)
	{
		_objectOkButton.SetActive(true);
		// OK is always shown; retry only when another attempt is allowed.
		_objectRetryButton.SetActive(_isAble);

		if(_isAble == true)  _buttonParent.localPosition = Vector3.zero;
		else                 _buttonParent.localPosition = _normalPos;
	}

	void UpdateGoldState (int _needGold)
	{
		// Checks activeInHierarchy, so the gold update is dropped while retry or any parent is
		// inactive.
		if (_objectRetryButton.activeInHierarchy == true)
			_objectRetryButton.SendMessage("UpdateGoldState", _needGold);
	}

	void AddRepeatSuccessCount ()
	{	
		if(_eventTrigger != null)
		{	
			_eventTrigger.SendMessage("AddRepeatSuccessCount");
		}
	}
}
