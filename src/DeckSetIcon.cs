/*
 * Drives one deck-set icon, showing a set's background image, a union-attack bubble frame, a row
 * of charge bubbles, and focus, disabled and active overlays. SetCharDeckSetBasic binds the data.
 * It must run before SetCurrentBubleCount, because that method and GetTransBubble return early
 * while no set is bound. Charge bubbles are pooled in _objectChargeBubble and reused after
 * BubbleDisable hides them. When the bound set's code matches the selected code, the icon opens
 * the shared tooltip and passes itself as the event trigger. The tooltip then reports its closing
 * back through OnCloseToolTip.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckSetIcon : MonoBehaviour
{
	public GameObject _objectButton;
	public GameObject _objectBack;
	public GameObject _objectFocus;
	public GameObject _objectDisable;
	public GameObject _objectActiveEffect;
	public GameObject _objectTouchEffect;
	public GameObject _objectUnionBubble;
	public Transform _transBubbleCountParent;

	/// <summary>
	/// Bubble positions for a set whose maximum bubble count is 1 through 6; Awake keys each array
	/// by that count.
	/// </summary>
	public Vector3[] _bubleMax1;
	public Vector3[] _bubleMax2;
	public Vector3[] _bubleMax3;
	public Vector3[] _bubleMax4;
	public Vector3[] _bubleMax5;
	public Vector3[] _bubleMax6;

	private GameObject _objectToolTip = null;
	private int _selectCode = 0;
	private int _currentBubbleCount = 0;

	private CharDeckSetBasic _charDeckSetBasic = null;
	private List<GameObject> _objectChargeBubble = new List<GameObject>();
	private GameObject _objectBubbleEffect = null;

	private GameObject _objectEventTrigger = null;

	private UISprite _spriteBack = null;

	private string _bubleBaseName = "seticon_bubble";
	/// <summary>
	/// Maps a set's _unionAttackBubble value to the position array for that many bubbles.
	/// </summary>
	private Dictionary<int, Vector3[]> _bublePointDic = new Dictionary<int, Vector3[]>();

	private void Awake()
	{
		// The Count check lets the six Add calls run only on an empty dictionary, where they
		// cannot hit a duplicate key and throw.
		if (_bublePointDic.Count == 0)
		{
			_bublePointDic.Add(1, _bubleMax1);
			_bublePointDic.Add(2, _bubleMax2);
			_bublePointDic.Add(3, _bubleMax3);
			_bublePointDic.Add(4, _bubleMax4);
			_bublePointDic.Add(5, _bubleMax5);
			_bublePointDic.Add(6, _bubleMax6);
		}

		if (FindObjectManager.instance != null)
			_objectToolTip = FindObjectManager.instance.GetObject("TeamSetEffectTooltip");
	}

	private GameObject GetBubbleEffect()
	{
		if (_objectBubbleEffect == null)
		{
			// Created once on first use and kept for every later bubble gain; it starts hidden
			// until SetCurrentBubleCount shows it.
			_objectBubbleEffect = Instantiate(Resources.Load("Prefabs/Effect/Bubble_eff", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform target = _objectBubbleEffect.transform;

			// Parented under the bubble row so it follows the row's mirroring from
			// SetBubbleCountParentDirection.
			target.parent = _transBubbleCountParent;
			target.localScale = Vector3.one;
			target.localPosition = Vector3.zero;

			_objectBubbleEffect.SetActive(false);
		}
		return _objectBubbleEffect;
	}

	private void OnDisable()
	{
		// Resets the selection, so a re-enabled icon stays unfocused until SetSelectCode is called
		// again.
		_selectCode = 0;
		_objectFocus.SetActive(false);
		_objectDisable.SetActive(false);
		_objectActiveEffect.SetActive(false);

		_objectUnionBubble.SetActive(false);

		if (_objectToolTip != null)
			_objectToolTip.SetActive(false);
	}

	private void SetEventTrigger(GameObject _go)
	{
		_objectEventTrigger = _go;
	}

	private void SetCharDeckSetBasic(CharDeckSetBasic _basic)
	{
		_charDeckSetBasic = _basic;
		_objectBack.SendMessage("ChangeSpriteByPath", _charDeckSetBasic._imageName);

		if (_charDeckSetBasic._unionAttackBubble <= 0)
			_objectUnionBubble.SetActive(false);
		else
		{
			// Hides charge bubbles left from the previously bound set, whose count no longer
			// applies.
			BubbleDisable();
			_objectUnionBubble.SetActive(true);
			// The frame sprite is the base name plus the maximum count, e.g. a maximum of 4 gives
			// "seticon_bubble4".
			_objectUnionBubble.SendMessage("ChangeSpriteByName", _bubleBaseName + _charDeckSetBasic._unionAttackBubble.ToString());
		}

		// Re-applies the stored selection to the new set, so focus and tooltip match it.
		SetSelectCode(_selectCode);
	}

	private void SetBubbleCountParentDirection(TeamType _teamType)
	{
		if (_spriteBack == null)
			_spriteBack = _objectBack.GetComponent<UISprite>();

		float transScaleX = 1f;
		UIBasicSprite.Flip flip = UIBasicSprite.Flip.Nothing;
		// Red team mirrors the icon: the back sprite flips horizontally and the bubble parent gets
		// x scale -1, which also mirrors every bubble's local position.
		if (_teamType == TeamType.TEAM_RED)
		{
			transScaleX = -1f;
			flip = UIBasicSprite.Flip.Horizontally;
		}

		_spriteBack.flip = flip;
		_transBubbleCountParent.localScale = new Vector3(transScaleX, 1f, 1f);
	}

	private void DisableUnionBubbleCount()
	{
		_objectUnionBubble.SetActive(false);
	}

	private void SetCurrentBubleCount(int _count)
	{
		// All bubbles are hidden first and the loop reactivates exactly _count of them, so a lower
		// count shrinks the row.
		BubbleDisable();
		if (_charDeckSetBasic == null)
			return;
		if (_charDeckSetBasic._unionAttackBubble <= 0)
			return;

		Transform lastBubble = null;
		// Each GetBubblePoint call returns a hidden bubble, and activating it before the next call
		// makes each pass take a different one, growing the pool when needed.
		for (int count = 0, length = _count; count < length; ++count)
		{
			GameObject bubbleObject = GetBubblePoint();
			Transform bubbleTrans = bubbleObject.transform;
			if (count < _count)
			{
				bubbleObject.SetActive(true);
				bubbleTrans.localPosition = GetTransBubble(count);
				lastBubble = bubbleTrans;
			}
		}

		// The effect plays only on a gain: going from 2 to 3 puts it at the third bubble's
		// position. Going from 3 to 2 shows nothing, and a count of 0 leaves lastBubble null.
		if (_count > _currentBubbleCount)
		{
			GameObject bubbleEffectObject = GetBubbleEffect();
			if (bubbleEffectObject != null)
			{
				if (lastBubble != null)
				{
					Transform bubbleTrans = bubbleEffectObject.transform;
					bubbleTrans.localPosition = lastBubble.localPosition;

					bubbleEffectObject.SetActive(true);
				}
			}
		}
		// Stored after the comparison, so the next call measures its gain from this count.
		_currentBubbleCount = _count;
	}

	private GameObject GetBubblePoint()
	{
		GameObject returnObject = null;
		// Scans the whole pool and keeps the last inactive entry it finds.
		for (int count = 0, length = _objectChargeBubble.Count; count < length; ++count)
		{
			if (!_objectChargeBubble[count].activeSelf)
				returnObject = _objectChargeBubble[count];
		}

		if (returnObject == null)
		{
			returnObject = Instantiate(Resources.Load("Prefabs/Icon/DeckSetIconBubblePoint", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform target = returnObject.transform;

			target.parent = _transBubbleCountParent;
			target.localScale = new Vector3(0.95f, 0.95f, 1f);

			_objectChargeBubble.Add(returnObject);
		}

		return returnObject;
	}

	private Vector3 GetTransBubble(int _array)
	{
		if (_charDeckSetBasic == null)
			return Vector3.zero;
		if (_charDeckSetBasic._unionAttackBubble <= 0)
			return Vector3.zero;

		if (_bublePointDic.ContainsKey(_charDeckSetBasic._unionAttackBubble))
		{
			Vector3[] vecArray = _bublePointDic[_charDeckSetBasic._unionAttackBubble];
			if (vecArray.Length > 0)
			{
				// The index is clamped to the last entry: with a maximum of 3 and a three-entry
				// array, index 5 reads entry 2.
				return vecArray[Mathf.Min(vecArray.Length - 1, _array)];
			}
		}

		// Reached when the maximum has no array (e.g. 7) or its array is empty; the bubble then
		// sits at the origin.
		GameUtil.Log("GetPosBubble Case Over UnionAttackBuble Code : " + _charDeckSetBasic._code + " Count : " + _charDeckSetBasic._unionAttackBubble);
		return Vector3.zero;
	}

	private void BubbleDisable()
	{
		if (_objectChargeBubble == null)
			return;

		for (int count = 0, length = _objectChargeBubble.Count; count < length; ++count)
		{
			_objectChargeBubble[count].SetActive(false);
		}
	}
	
	private void ShowTouchEffect()
    {
		if (_objectTouchEffect)
			_objectTouchEffect.SetActive(true);
	}

    private void SetFocus(bool _active)
	{
		_objectFocus.SetActive(_active);
	}

	private void SetDisable(bool _active)
	{
		_objectDisable.SetActive(_active);
	}

	private void SetActiveEffect(bool _active)
	{
		_objectActiveEffect.SetActive(_active);
	}

	private void SetSelectCode(int _code)
	{
		_selectCode = _code;
		// Focus and tooltip come only when the bound set's code equals the selected code; an
		// unbound set or any other code just drops focus.
		if (_charDeckSetBasic == null || _charDeckSetBasic._code != _selectCode)
		{
			SetFocus(false);
		}
		else
		{
			SetFocus(true);
			ShowTooltip();
		}
	}

	private void SetEmpty()
	{
		_charDeckSetBasic = null;
		_objectBack.SendMessage("ChangeSpriteByPath", "IconGUI2*seticon_back");
		_objectUnionBubble.SetActive(false);
		_objectActiveEffect.SetActive(false);
	}

	private void SetNewCheck()
    {
		if (_charDeckSetBasic == null) return;

	}

	public void ClickByNewStateCheck()
    {
		if (_charDeckSetBasic == null) return;

	}

	private void ShowTooltip()
	{
		if (_objectToolTip == null)
		{
			GameUtil.Log("_objectToolTip is null");
			return;
		}
			

		_objectToolTip.SetActive(true);
		// Order matters: the data fills the labels, the trigger call resets the tooltip to its
		// default position, and SetPosition last places it beside this icon.
		_objectToolTip.SendMessage("SetCharDeckSetBasic", _charDeckSetBasic);
		_objectToolTip.SendMessage("SetEventTrigger", gameObject);
		_objectToolTip.SendMessage("SetPosition");
	}

	private void OnCloseToolTip()
	{
		if (_objectEventTrigger != null)
		{
			// Forwards the tooltip's closing to the object registered through SetEventTrigger;
			// nothing happens if none is set.
			_objectEventTrigger.SendMessage("OnAllTooltipClose");
		}
	}
}
