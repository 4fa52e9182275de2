/*
 * Runs startup setup, then after a half-second wait shows each splash object in turn for _showSec
 * seconds and loads build scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashInterface : MonoBehaviour
{
	public GameObject[] _objectSplash = null;
	public float _showSec = 1.8f;

	private SoftKeyDisable _softKeyDisable = new SoftKeyDisable();

	private void Awake()
	{
		Debug.Log("Awake SplashInterface");

		GameUtil.CheckDistribute();
		GameSettingManager.LoadPlayerPrefs();
		
		_softKeyDisable.DisableNavUI();

		GameUtil.SetResolutionRatio();

		StartCoroutine("StartSplash");

		Debug.Log("Awake SplashInterface Complete");
	}

	IEnumerator StartSplash()
	{
		yield return new WaitForSeconds(0.5f);

		for (int i = 0, max = _objectSplash.Length; i < max; i++)
		{
			_objectSplash[i].SetActive(true);
		
			// With two splash objects and the default 1.8 s, scene 1 loads after 0.5 + 3.6 = 4.1
			// seconds.
			yield return new WaitForSeconds(_showSec);

			_objectSplash[i].SetActive(false);
		}

		SceneManager.LoadScene(1);
	}
}
