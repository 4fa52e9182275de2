/*
 * Shows one growth resource requirement: an item icon, how many the player holds and how many are
 * required. Awake builds the hidden icon once. SetResource fills everything from a
 * CharGrowthResource, or falls back to SetNullIcon when the resource code has no data. The tooltip
 * buttons forward to _objectGrowCurrency with the stored resource code.
 */
using UnityEngine;

public class GrowthResourceIcon : MonoBehaviour 
{
	public GameObject	_objectNullTitle;
	public GameObject	_objectTooltipButton;
	public GameObject	_objectGrowCurrency;
	public UILabel		_labelHoldingCount;
	public UILabel		_labelReqiureCount;
	public GameObject	_objectNullIcon;
	public Color		_resourceColorTop;
	public Color		_resourceColorBot;
	public Color		_enoughResourceColorTop;
	public Color		_enoughResourceColorBot;

	private GameObject	_objectItemIcon;

	private ResourcesBasic _resourceBasic;
	
	private void Awake()
	{
		_objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject,gameObject.transform.position, Quaternion.identity) as GameObject;
		Transform myTransform = _objectItemIcon.transform;
		myTransform.parent = gameObject.transform;
		myTransform.localScale = Vector3.one;
		myTransform.localPosition = Vector3.zero;
		myTransform.SendMessage( "OnColliderEnabled", false );
		myTransform.gameObject.SetActive(false);
	}

	private void SetNullIcon()
	{
		// Clearing the resource goes together with hiding the tooltip button, because
		// OnOpenTooltip reads _resourceBasic.
		_resourceBasic = null;
		_objectItemIcon.SetActive(false);
		_objectNullTitle.SetActive(true);
		_objectTooltipButton.SetActive(false);
		_labelHoldingCount.text = string.Empty;
		_labelReqiureCount.text = string.Empty;
		_objectNullIcon.SetActive(true);
	}
		
	private void SetResource( CharGrowthResource _growthResource )
	{
		_resourceBasic = ResourcesData.GetResourcesBasicByCode( _growthResource._code );
		if( _resourceBasic != null ){
			
			_objectNullIcon.SetActive(false);
			_objectTooltipButton.SetActive(true);
			_objectItemIcon.SetActive(true);

			_objectItemIcon.SendMessage( "SetResourcesInvenBasic", _resourceBasic );

			int holdingCount = ItemInvenManager.GetItemInvenCountByCode( 1, _growthResource._code );
			_labelHoldingCount.text = string.Format( "({0}{1})", LocalTextData.GetLocalText( 222 ), holdingCount );
			// The _enough colours are used when the requirement exceeds what is held. Needing 5
			// with 3 held picks them; needing 3 with 5 held picks the normal colours.
			_labelReqiureCount.gradientTop = ( _growthResource._count > holdingCount ) ? _enoughResourceColorTop : _resourceColorTop;
			_labelReqiureCount.gradientBottom = ( _growthResource._count > holdingCount ) ? _enoughResourceColorBot : _resourceColorBot;
			_labelReqiureCount.text = _growthResource._count.ToString();
		} else {
			SetNullIcon();
		}
	}

	/// <summary>
	/// Only valid after SetResource has found data; the button that calls this is hidden whenever
	/// _resourceBasic is null.
	/// </summary>
	public void OnOpenTooltip()
	{
		_objectGrowCurrency.SendMessage( "OpenToolTip", _resourceBasic._code );
	}

	public void OnCloseTooltip()
	{
		_objectGrowCurrency.SendMessage( "CloseToolTip" );
	}
}
