/*
 * Spins the object every frame by _rotateSpeed degrees per second on each axis.
 */
using UnityEngine;

public class GameObjectRotate : MonoBehaviour
{
	public Vector3 _rotateSpeed;
	
	private Transform _transform;

	private void Start()
	{
		_transform = transform;
	}

	private void Update()
	{
		_transform.Rotate( _rotateSpeed.x * Time.deltaTime , _rotateSpeed.y * Time.deltaTime , _rotateSpeed.z * Time.deltaTime );
	}
}
