/*
 * Registers a popup with back-button handling, and with an optional ManagerModals parent, whenever
 * the popup is shown or hidden. It also lets the popup be slid off-screen and back. Because
 * OnEnable and OnDisable do the registering, a plain SetActive is enough. OnClose goes through
 * CloseObject, which tells the parent before deactivating. The slide moves only the local
 * position, and OnDisable resets that position to zero, so a window hidden while off-screen
 * reopens in place.
 */
using UnityEngine;

public class ModalWindow : MonoBehaviour
{
	public ManagerModals	_parent;
	public GameObject		_objectEventTrigger;
	/// <summary>
	/// When true, OnClose does nothing, and the window has to be deactivated some other way.
	/// </summary>
	public bool				_disableOnCloseFun;

	private Transform	    _transform;
	/// <summary>
	/// A far-left offset that hides the window while keeping it active, so OnDisable does not run
	/// and it stays registered.
	/// </summary>
	private Vector3		    _outPos	= new Vector3(-10000.0f, 0.0f, 0.0f);

	//---------------------------------------------------
	private void Awake()
	{
		_transform = gameObject.transform;
	}

	//---------------------------------------------------
	private void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
		
		if(BackButtonChecker.instance != null)
		{
			BackButtonChecker.instance.OnOpenModalWindowEvent(gameObject);
		}

		if(_parent != null)
		{
			_parent.OpenWindow(gameObject);
		}
	}
	
	//---------------------------------------------------
	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
		_transform.localPosition = Vector3.zero;

		// When IsNotChangeLevel() is true, the checker is not told. BackButtonManager has already
		// been told above in every case.
		if(LoadingManager.IsNotChangeLevel()) { return; }
		if(BackButtonChecker.instance != null)
		{
			BackButtonChecker.instance.OnCloseModalWindowEvent(gameObject);
		}
	}

	//---------------------------------------------------
	public void OnClose()
	{
		if(_disableOnCloseFun) { return; }		

		CloseObject();
	}

	//---------------------------------------------------
	private void CloseObject()
	{
		if(_parent != null)
		{
			_parent.CloseWindow(gameObject);
		}
		// The parent is told first. SetActive(false) then triggers OnDisable, which unregisters
		// the window from back-button handling.
		gameObject.SetActive(false);
	}

	//---------------------------------------------------
	private void ClearModalList()
	{
		if(_parent == null) { return; }
		_parent.ClearModalList();
	}
	
	//---------------------------------------------------
	private void ClearModalObject(GameObject _object)
	{
		if(_parent == null) { return; }
		_parent.ClearModalObject(_object);
	}
	
	//---------------------------------------------------
	private void MoveScreenOut()
	{
		// Unity's implicit bool treats a destroyed trigger as false. The trigger is told only
		// while it is active in the hierarchy.
		if(_objectEventTrigger && _objectEventTrigger.activeInHierarchy) { _objectEventTrigger.SendMessage("OnMoveScreenOut"); }
		SetTransformMove(_outPos);
	}
	
	//---------------------------------------------------
	private void MoveScreenIn()
	{
		if(_objectEventTrigger && _objectEventTrigger.activeInHierarchy) { _objectEventTrigger.SendMessage("OnMoveScreenIn"); }
		SetTransformMove(Vector3.zero);
	}
	
	//---------------------------------------------------
	private void SetTransformMove(Vector3 _pos)
	{
		_transform.localPosition = _pos;
	}
}
