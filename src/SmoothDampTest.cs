/*
 * Loads two effect prefabs from Resources as inactive children placed at this object's origin.
 */
using UnityEngine;

public class SmoothDampTest : MonoBehaviour
{
	private void Start()
	{
		AddEffect("idle_air_000");
		AddEffect("weaponeff5");
	}

	private void AddEffect(string _effectName)
	{
		GameObject tempGameObject = Instantiate(Resources.Load("Prefabs/Effect/" + _effectName, typeof(GameObject)) as GameObject, gameObject.transform.position, Quaternion.identity) as GameObject;
		
		tempGameObject.SetActive(false);
		
		Transform tempTransform = tempGameObject.transform;
		
		tempTransform.parent = gameObject.transform;
		tempTransform.localPosition = Vector3.zero;
		tempTransform.localScale = Vector3.one;

		// Only a prefab that came with a rotation is reset, and then every local z position in it,
		// down through all descendants, is negated.
		if (tempTransform.localRotation != Quaternion.identity)
		{
			tempTransform.localRotation = Quaternion.identity;

			OnReversePosition(tempTransform);
		}
	}

	private void OnReversePosition(Transform _transform)
	{
		Vector3 tempPosition = _transform.localPosition;
		tempPosition.z = -tempPosition.z;

		_transform.localPosition = tempPosition;

		for (int i = 0; i < _transform.childCount; i++)
		{
			OnReversePosition(_transform.GetChild(i));
		}
	}
}
