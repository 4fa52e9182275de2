/*
 * Shows a deck cost number on a background sprite that resizes to fit the number's label.
 */
using UnityEngine;
using System.Collections;

public class DeckCostTextBar : MonoBehaviour {
	public UISprite _spriteBack;
	public UILabel _labelNumber;
	public Vector2 _spriteSize;
	public GameObject _objectSort;
	/// <summary>
	/// Sizing is deferred to a coroutine, which waits one frame before it reads the label width.
	/// </summary>
	private void SetDeckCostNumber(int _number) {
		_labelNumber.text = _number.ToString();
		StartCoroutine("SetSizePosition");
	}
	IEnumerator SetSizePosition() {
		yield return null;
		// Width is the label width plus the _spriteSize.x padding, for example 30 + 20 = 50. For a
		// Left or Right pivot the label then moves half that width (25) into the sprite; for any
		// other pivot it is centred.
		_spriteBack.width = (int)(_labelNumber.width + _spriteSize.x);
		_spriteBack.height = (int)_spriteSize.y;
		
		if(_spriteBack.pivot == UIWidget.Pivot.Left) {
			_labelNumber.transform.localPosition = new Vector3((float)(_spriteBack.width * 0.5f), 0f, 0f);
		} else if(_spriteBack.pivot == UIWidget.Pivot.Right) {
			_labelNumber.transform.localPosition = new Vector3(-(float)(_spriteBack.width * 0.5f), 0f, 0f);
		}else {
			_labelNumber.transform.localPosition = Vector3.zero;
		}
		
		if(_objectSort) {
			_objectSort.SendMessage("Sort");
		}
	}
}
