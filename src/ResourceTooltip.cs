/*
 * Shows a resource tooltip. Awake creates one hidden item icon as a child. SetResourceTooltip
 * shows that icon, fills the help label and grows the background to fit the text. Enable and
 * disable register the window with BackButtonManager, and OnClose deactivates it.
 */
using UnityEngine;

public class ResourceTooltip : MonoBehaviour {
	private GameObject		_objectIcon;
	public UISprite			_spriteBackground;
	public UILabel			_labelResourceInfo;
	public Vector3			_iconScale = new Vector3( 0.8f , 0.8f , 1f );
	public Vector3			_iconPos = new Vector3( -195f , 0f , 0f );
	
	public int				_addHeigt;
	public int				_defalutHeight;
	public Vector3[]		_showPosition;
	
	private void Awake()
	{
		_objectIcon = (GameObject)Object.Instantiate( Resources.Load("Prefabs/Icon/ItemIcon") as GameObject , Vector3.zero , Quaternion.identity );
		Transform _iconTransform = _objectIcon.transform;
		_iconTransform.parent = this.transform;
		// Scale and position are read from the inspector fields only here, so changing them later
		// does not move the existing icon.
		_iconTransform.localScale = _iconScale;
		_iconTransform.localPosition = _iconPos;
		_objectIcon.SendMessage("OnColliderEnabled" , false );
		
		_objectIcon.SetActive(false);
	}
	
	//tooltipHelp
	private void SetResourceTooltip(ResourcesBasic _resourceBasic)
	{
		_objectIcon.SetActive( true );
		_objectIcon.SendMessage( "SetResourcesInvenBasic" , _resourceBasic );
		
		_labelResourceInfo.text = _resourceBasic._tooltipHelp;
		_labelResourceInfo.UpdateNGUIText();
			
		// UpdateNGUIText runs first so the label height reflects the new text. For example, a
		// default of 200, an extra of 60 and a 180-high label give max(200, 240) = 240.
		_spriteBackground.height = Mathf.Max( _defalutHeight , ( _addHeigt + _labelResourceInfo.height ) );
	}
	
	private void OnEnable()
	{
		BackButtonManager.OpenWindow( this.gameObject );
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow( this.gameObject );
	}
		
	public void OnClose()
	{
		this.gameObject.SetActive(false);
	}
}
