/*
 * Keeps a persistent pool of instantiated Resources prefabs, keyed by name, under its own
 * transform. OnEnable starts LoadingPrefabs, which pre-creates the configured counts over several
 * frames and then sets the completion flag. On low-end devices it skips preloading and marks
 * loading complete at once. GetPrefabs hands out a pooled instance and reparents it to the caller.
 * The instance counts as free only while its parent is this manager's transform. AllPrefabsReturn
 * makes every pooled instance free again by deactivating and reparenting it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
	static PrefabsManager s_instance;
	
	public string[] _prefabsLoadNameList;
	/// <summary>
	/// This is read by the same index as _prefabsLoadNameList, so it must be at least as long.
	/// </summary>
	public int[] _prefabsLoadCountList;

	Transform _transform;
	Dictionary<string, List<GameObject>> _prefabsMap = new Dictionary<string, List<GameObject>>();
	bool _isLoadingComplete = false;

	public static PrefabsManager instance
	{
		get
		{
			if(null == s_instance)
			{
				// The singleton is found lazily. If no instance exists, the getter logs and
				// returns null.
				s_instance = FindObjectOfType(typeof(PrefabsManager)) as PrefabsManager;
				if(null == s_instance)
				{
					GameUtil.Log("PrefabsManager Fail to Get");
				}
			}
			return s_instance;
		}
	}	
	
	void Awake()
	{
		Object.DontDestroyOnLoad( this.gameObject );
		GameUtil.AddDontDestroyObject( this.gameObject );
	}

	void OnDestroy()
	{
		_prefabsMap.Clear();

		StopAllCoroutines();
		s_instance = null;
		System.GC.Collect();
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	void OnEnable()
	{
		// The transform is cached because LoadInstantiate parents to it and GetPrefabs' free check
		// compares against it.
		if( _transform == null )
			_transform = this.transform;

		if( GameUtil.IsLowendDevice() == true )
		{
			_isLoadingComplete = true;
			return;
		}

		// A re-enable restarts loading, which adds another full set of instances to each pooled
		// list.
		StopAllCoroutines();
		StartCoroutine( "LoadingPrefabs" );
	}

	GameObject LoadInstantiate( string _name )
	{
		GameObject _object = GameObject.Instantiate( Resources.Load( _name, typeof(GameObject) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		Transform _transform = _object.transform;
		// The local _transform shadows the field, so this._transform is needed to reach the
		// manager.
		_transform.parent = this._transform;
		_transform.localScale = Vector3.one;
		_transform.localPosition = Vector3.zero;
		// Instances stay inactive. GetPrefabs does not activate them, so the caller must.
		_object.SetActive( false );
		return _object;
	}

	IEnumerator LoadingPrefabs()
	{
		int _delayCount = 0;
		for( int i = 0; i < _prefabsLoadNameList.Length; ++i )
		{
			List<GameObject> _prefabsList = new List<GameObject>();
			for( int j = 0; j < _prefabsLoadCountList[i]; ++j )
			{
				GameObject _prefabs = LoadInstantiate( _prefabsLoadNameList[i] );
				if( _prefabs == null )
					continue;

				_prefabsList.Add( _prefabs );

				// The counter runs 1 to 4 and then yields, so at most four instances are created
				// per frame.
				if( ++_delayCount > 3 )
				{
					_delayCount = 0;
					yield return null;
				}
			}

			// A name already in the map, from a repeat in the list or an earlier GetPrefabs call,
			// has these instances appended to its existing list.
			List<GameObject> _existingList;
			if( _prefabsMap.TryGetValue( _prefabsLoadNameList[i], out _existingList ) == true )
				_existingList.AddRange( _prefabsList );
			else
				_prefabsMap.Add( _prefabsLoadNameList[i], _prefabsList );
		}

		_isLoadingComplete = true;
	}

	public bool IsLoadingComplete()
	{
		return _isLoadingComplete;
	}

	public void AllPrefabsReturn()
	{
		var etr = _prefabsMap.GetEnumerator();
		while( etr.MoveNext() )
		{
			List<GameObject> _prefabsList = etr.Current.Value;
			for( int i = 0; i < _prefabsList.Count; ++i )
			{
				if( _prefabsList[i] == null )
					continue;
				
				_prefabsList[i].SetActive( false );
				_prefabsList[i].transform.parent = _transform;
			}
		}
	}

	public GameObject GetPrefabs( string _name, Transform _parent )
	{
		GameObject _object = null;

		if( GameUtil.IsLowendDevice() == true )
		{
			// On low-end devices every call makes a new instance that is not added to the map.
			// Such instances are never reused or gathered by AllPrefabsReturn.
			_object = LoadInstantiate( _name );
		}
		else if( _prefabsMap.ContainsKey( _name ) == true )
		{
			List<GameObject> _prefabsList = _prefabsMap[_name];
			for( int i = 0; i < _prefabsList.Count; ++i )
			{
				if( _prefabsList[i] == null )
					continue;

				if( _prefabsList[i].transform.parent == this._transform )
				{
					_object = _prefabsList[i];
					break;
				}
			}

			// When every pooled copy is in use, the pool grows by one and the new instance is
			// handed out.
			if( _object == null )
			{
				_object = LoadInstantiate( _name );
				_prefabsList.Add( _object );
			}
		}
		else
		{
			List<GameObject> _prefabsList = new List<GameObject>();
			_object = LoadInstantiate( _name );
			_prefabsList.Add( _object );
			_prefabsMap.Add( _name, _prefabsList );
		}

		if( _object == null )
			return null;

		Transform _transform = _object.transform;
		_transform.parent = _parent;
		_transform.localScale = Vector3.one;
		_transform.localPosition = Vector3.zero;
		return _object;
	}
}
