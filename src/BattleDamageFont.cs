/*
 * Shows one floating damage number. SetView fills in the text and the critical marker, then plays
 * a clip picked at random from _animList. Once that clip stops, the marker and the whole object
 * are hidden.
 */
using UnityEngine;
using System.Collections;

public struct DamageStruct
{
	public string _value;
	public bool _critical;
	
	public DamageStruct(string _value, bool _critical)
	{
		this._value = _value;
		this._critical = _critical;
	}
}

public class BattleDamageFont : MonoBehaviour
{
	public Animation _animation;
	public tk2dTextMesh _textMeshNumber;
	public GameObject _objectCritical;
	public string[] _animList;

	private Transform _transform;

	private void SetView(DamageStruct _data)
	{
		_textMeshNumber.text = _data._value;
		_objectCritical.SetActive(_data._critical);

		// Stopping first lets a reused popup restart cleanly, even in the middle of an animation.
		StopAllCoroutines();
		StartCoroutine("AnimationCallback", _animList[GameUtil.GetRandomRange(0, _animList.Length)]);
	}

	private IEnumerator AnimationCallback(string _animName)
	{
		_animation.Stop();
		_animation.Play (_animName);

		while (_animation.isPlaying) {
			yield return null;
		}

		_objectCritical.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
