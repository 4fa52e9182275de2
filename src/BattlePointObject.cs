/*
 * Adds each point change to a running total, shows the total as signed, coloured text on a
 * separate text object, and plays one random animation from a list; when that animation ends, the
 * total resets and the object hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BattlePointObject : MonoBehaviour {
	public Animation _animation;
	public GameObject _objectPointText;
	public string[] _animList;

	public Color _plusColor = Color.white;
	public Color _minusColor = Color.gray;

	private readonly string PLUS = "+";
	private int _pointValue;

	void SetView(int _point) {
		this._pointValue += _point;
		string _pointString = string.Empty;

		// The plus sign depends on this change's sign, while the colour below depends on the
		// running total.
		if(_point > 0) _pointString = PLUS + this._pointValue.ToString();
		else _pointString = this._pointValue.ToString();

		this._objectPointText.SendMessage("SetText", _pointString);
		this._objectPointText.SendMessage("SetTextColor", (this._pointValue > 0) ? _plusColor : _minusColor);
		
		// During a playing animation only the text updates; the coroutine already running still
		// resets the total when it ends.
		if(this._animation.isPlaying == true) return;

		StopAllCoroutines(); 
		StartCoroutine("AnimationCallback", _animList[GameUtil.GetRandomRange(0, _animList.Length)]);
	}

	IEnumerator AnimationCallback(string _animName) {
		this._animation.Stop();
		this._animation.Play(_animName);

		while(this._animation.isPlaying == true) { yield return null; }

		this._pointValue = 0;
		this.gameObject.SetActive(false);
	}
}

public struct BattlePointStruct {
	public int _value;
	public Color _color;

	public BattlePointStruct(int _value, Color _color) {
		this._value = _value;
		this._color = _color;
	}
}
