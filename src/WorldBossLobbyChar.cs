/*
 * Holds the boss model shown in the lobby. SetLobbyChar loads a prefab by name from a bundle only
 * when the name differs from the one already loaded. It destroys the previous model first and
 * places the new one at the origin of _transformParent, then restarts StartIdle, which calls
 * SetBoneIdle after the given delay.
 */
using UnityEngine;
using System.Collections;

public class WorldBossLobbyChar : MonoBehaviour 
{
	public Transform _transformParent = null;

	private GameObject _objectIdleBone = null;

	private string _bossPrefabName = string.Empty;

	private void SetLobbyChar(string _prefabName)
	{
		// Null, empty and the literal "none" are ignored, leaving the current model untouched.
		if(string.IsNullOrEmpty(_prefabName) == true) {
			return;
		}

		if(_prefabName.CompareTo("none") == 0) {
			return;
		}

		// The name is recorded before loading, so if loading fails, a later call with the same
		// name skips the load and only restarts the idle coroutine.
		if(_bossPrefabName.CompareTo(_prefabName) != 0) {
			DeleteIdleBone();
			_bossPrefabName = _prefabName;

			_objectIdleBone = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _prefabName);
			if(_objectIdleBone == null) {
				return;
			}

			Transform _transformBone = _objectIdleBone.transform;
			_transformBone.parent = _transformParent;
			_transformBone.localScale = Vector3.one;
			_transformBone.localPosition = Vector3.zero;
			_transformBone.localEulerAngles = Vector3.zero;
		}

		StopAllCoroutines();
		
		StartCoroutine("StartIdle", 0f);
	}

	private void DeleteIdleBone()
	{
		if(_objectIdleBone) {
			Destroy(_objectIdleBone);
			_objectIdleBone = null;
		}
	}

	private IEnumerator StartIdle(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		
		SetBoneIdle();
	}

	private void SetBoneIdle()
	{
	}
}
