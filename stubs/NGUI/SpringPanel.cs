// Stands in for NGUI's SpringPanel (plain: eases the panel towards a target on each frame).
using UnityEngine;

/// <summary>
/// While enabled, moves the panel's transform towards target and shifts the clip offset the
/// opposite way, so the clip stays on screen; turns itself off on arrival.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	private UIPanel _panel;

	void Update()
	{
		if (_panel == null)
		{
			_panel = GetComponent<UIPanel>();
		}

		Transform _trans = transform;
		Vector3 _before = _trans.localPosition;
		Vector3 _after = Vector3.Lerp(_before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));

		if ((_after - target).sqrMagnitude < 0.01f)
		{
			_after = target;
			enabled = false;
		}

		_trans.localPosition = _after;

		if (_panel != null)
		{
			Vector3 _moved = _after - _before;
			_panel.clipOffset = new Vector2(_panel.clipOffset.x - _moved.x, _panel.clipOffset.y - _moved.y);
		}
	}
}
