/*
 * Each time the component is enabled it restarts a coroutine that loops every second, and it stops
 * that coroutine on disable or destroy.
 */
using UnityEngine;
using System.Collections;

public class ButtonDeckSetNew : MonoBehaviour {
	public GameObject _objectNewLabel;

	private void Start()
	{
		StartCoroutine("NewLabelCheck");
	}
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void OnEnable()
	{
		// Any running copy is cleared before the restart, so only one loop is left from this call.
		StopAllCoroutines();
		StartCoroutine("NewLabelCheck");
	}

	private IEnumerator NewLabelCheck()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
		}
	}
}
