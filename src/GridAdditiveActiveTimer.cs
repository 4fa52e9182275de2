/*
 * Shows a linked grid object for a set time. ActiveObject turns it on and restarts DisableActive,
 * which turns it off after _activeSec, so repeated activations extend the time instead of
 * stacking. Disabling this component drops the pending timer.
 */
using System.Collections;
using UnityEngine;

public class GridAdditiveActiveTimer : MonoBehaviour
{
	private float _activeSec;
	private GameObject _objectGridAdditive;

	void OnDestory()
	{
		StopAllCoroutines();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	private void SetActiveSeconds(float _seconds)
	{
		_activeSec = _seconds;
	}

	private void AddGridAdditive(GameObject _object)
	{
		_objectGridAdditive = _object;
	}

	private void ActiveObject()
	{
		if (_objectGridAdditive == null)
		{
			return;
		}
		_objectGridAdditive.SetActive(true);

		StopAllCoroutines();
		StartCoroutine("DisableActive");
	}

	private IEnumerator DisableActive()
	{
		yield return new WaitForSeconds(_activeSec);
		_objectGridAdditive.SetActive(false);
	}
}
