/*
 * Holds a runtime texture and, when destroyed, also destroys the GameObject of its sprite
 * collection instance if one is set.
 */
using UnityEngine;

public class tk2dRuntimeSpriteCollection : MonoBehaviour
{
	public Texture2D	_runtimeTexture = null;
	
	private tk2dSpriteCollectionData	_spriteCollectionInstance = null;	

	void OnDestroy()
	{
		if(_spriteCollectionInstance != null)
		{
			Destroy(_spriteCollectionInstance.gameObject);
		}
	}
	
	void OnRuntimeSpriteCollection(tk2dSpriteCollectionSize _spriteCollectionSize)
	{
	}
	
}
