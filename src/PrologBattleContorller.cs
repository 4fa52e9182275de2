/*
 * Steps through a scripted prologue battle. Enabling looks up the prolog manager by name, notifies
 * it and shows step 0. Each touch that ends on a BattleGridItem collider advances one step,
 * sending that step's data to the manager and playing its animation unless the name is "none".
 * Stepping past the last entry deactivates the object, and OnDisable then tells the manager the
 * prologue ended.
 */
using UnityEngine;

public class PrologBattleContorller : MonoBehaviour 
{
	public Animation _animationParent;
	public PrologBattleData[] _battleList;

	/// <summary>
	/// Looked up once by name and cached. If it stays null, messages are skipped but steps still
	/// advance.
	/// </summary>
	GameObject _objectManager;

	int _currentStep;

	private int _touchFingerId;

	void OnEnable()
	{
		if (_objectManager == null)
		{
			_objectManager = GameObject.Find("_prologManager");
		}
		if(_objectManager)
		{
			_objectManager.SendMessage("OnPrologStartFixed");
		}
		OnNextStep(0);
	}

	void OnDisable()
	{
		if (_objectManager)
		{
			_objectManager.SendMessage("OnPrologEndFixed");
			_objectManager.SendMessage("EndText");
		}
	}

	void OnNextStep(int _step)
	{
		_currentStep = _step;

		// Also catches an empty list, so enabling with no steps deactivates the object at once.
		if (_currentStep >= _battleList.Length)
		{
			gameObject.SetActive(false);
			return;
		}

		if(_objectManager)
		{
			_objectManager.SendMessage("OnBattleText",_battleList[_currentStep]);
		}

		if (_animationParent != null)
		{
			if (_battleList[_currentStep]._animName != "none")
			{
				_animationParent.Play(_battleList[_currentStep]._animName);
			}
		}
	}

	public void OnAnimationTouch()
	{
		OnNextStep(_currentStep+1);
	}

	void CheckTouchEvent(string _sendEvent,Vector3 _touchPosition)
	{
		RaycastHit _touchHit;
		// Casts from the touch's world point along +z. Only the end of a touch whose first hit is
		// on the BattleGridItem layer advances.
		bool _touchHitCheck = Physics.Raycast(Camera.main.ScreenToWorldPoint(_touchPosition),Vector3.forward,out _touchHit);
		if (_touchHitCheck)
		{
			string _layerName = LayerMask.LayerToName(_touchHit.collider.gameObject.layer);
			if (_layerName == "BattleGridItem" && _sendEvent == "OnTouchEnded")
			{
				OnAnimationTouch();
			}
		}
	}

void Update()
{
	bool _touchBegan = false;
	bool _touchMoved = false;
	bool _touchEnded = false;

	Vector3 _touchPosition = Vector3.zero;

	if (Input.touchCount >= 1)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			// While _touchFingerId is 0, any touch is adopted. Once it is set, touches from other
			// fingers are skipped.
			if (_touchFingerId != 0)
			{
				if (_touchFingerId != Input.GetTouch(i).fingerId)
				{
					continue;
				}
			}

			_touchFingerId = Input.GetTouch(i).fingerId;

			_touchBegan = Input.GetTouch(i).phase == TouchPhase.Began;
			_touchMoved = Input.GetTouch(i).phase == TouchPhase.Moved;
			_touchEnded = Input.GetTouch(i).phase == TouchPhase.Ended;

			_touchPosition = Input.GetTouch(i).position;
			break;
		}
	}
	else
	{
		// With no touches, the tracked finger is released.
		_touchFingerId = 0;
	}

	// A touch has one phase, so at most one of these checks runs per frame.
	if (_touchBegan)
	{
		CheckTouchEvent("OnTouchBegan",_touchPosition);
	}
	if (_touchMoved)
	{
		CheckTouchEvent("OnTouchMoved",_touchPosition);
	}
	if (_touchEnded)
	{
		CheckTouchEvent("OnTouchEnded",_touchPosition);
	}
}
}
