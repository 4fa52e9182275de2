/*
 * Logs each Unity lifecycle event of its GameObject by name, which helps trace when objects are
 * created, enabled, disabled and destroyed.
 */
using UnityEngine;

public class GameObjectEventLog : MonoBehaviour
{
	private void Awake()
	{
		GameUtil.Log( "Awake : " + gameObject.name );
	}

	private void Start()
	{
		GameUtil.Log( "Start : " + gameObject.name );
	}

	private void OnEnable()
	{
		GameUtil.Log( "OnEnable : " + gameObject.name );
	}

	private void OnDisable()
	{
		GameUtil.Log( "OnDisable : " + gameObject.name );
	}

	private void OnDestroy()
	{
		GameUtil.Log( "OnDestroy : " + gameObject.name );
	}
}
