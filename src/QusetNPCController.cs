/*
 * Puts a named NPC from NpcPrefabsManager under this transform at _npcEnterPos, with a
 * FadeEffectRecursive component and full color. Any NPC it already holds is returned to the
 * manager first. SetRotate turns the current NPC.
 */
using UnityEngine;

public class QusetNpcController : MonoBehaviour
{
	public Vector3	_npcEnterPos;

	GameObject	_objectNpc;

	void SetNpc( string _npcName )
	{
		// An empty name or "none" keeps the current NPC.
		if( string.IsNullOrEmpty(_npcName) || _npcName.CompareTo("none") == 0 )
		{
			return;
		}

		if( NpcPrefabsManager.Instance == null )
		{
			return;
		}

		if( _objectNpc != null )
		{
			// Returned before the new one is requested, so this component holds at most one NPC.
			NpcPrefabsManager.Instance.ReturnNpcPrefab( _objectNpc, false );
		}

		_objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab( _npcName, transform, _npcEnterPos, Quaternion.identity );
		if( _objectNpc != null )
		{
			if( _objectNpc.GetComponent<FadeEffectRecursive>() == null )
			{
				_objectNpc.AddComponent<FadeEffectRecursive>();
			}

			NGUITools.SetActive( _objectNpc, true );
			_objectNpc.SendMessage( "SetColor", 1.0f );
		}
	}

	void SetRotate( Vector3 _v )
	{
		if( _objectNpc != null )
		{
			_objectNpc.transform.localEulerAngles = _v;
		}
	}
}
