/*
 * Shows floating damage and heal numbers from four separate pools. Each pool is prefilled in Awake
 * with inactive instances loaded from "Prefabs/Play/" plus the configured name and parented under
 * this object. Each public Set method takes the first instance that is inactive in the hierarchy,
 * or grows that pool by one. It then activates the instance, places it at the given x and y with z
 * 0, and sends "SetView" a DamageStruct with signed text and a critical flag. An instance becomes
 * reusable whenever it is inactive again. The static accessor finds the manager lazily and is
 * cleared on disable and quit.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDamageManager : MonoBehaviour
{
	private static GameDamageManager 	s_instance = null;
	public string _subDamageName;
	public string _mainDamageName;
	public string _mainHealName;
	public string _energyHealName;
	
	public int _subDamageCreateCount;
	public int _mainDamageCreateCount;
	public int _mainHealCreateCount;
	public int _energyHealCreateCount;
	
	private Transform					_transform;
	private List<GameObject>			_objectSubDamageList = new List<GameObject>();
	private List<GameObject>			_objectMainDamageList = new List<GameObject>();
	private List<GameObject>			_objectMainHealList = new List<GameObject>();
	private List<GameObject>			_objectEnergyHealList = new List<GameObject>();
	
	private readonly string PLUS 		= "+";
	private readonly string MINUS 		= "-";

	public static GameDamageManager instance
	{
		get 
		{
			if (null == s_instance)
			{
				// Looked up on first access; logs and returns null when no manager exists in the
				// scene.
				s_instance = FindObjectOfType(typeof (GameDamageManager)) as GameDamageManager;
				if (null == s_instance)
				{
					GameUtil.Log ("GameDamageManager Fail to Get");
				}
			}
			return s_instance;
		}
	}
	
	private void Awake()
	{
		int i = 0;
		
		_transform = transform;
		
		// Sub Damage
		for (i = 0; i < _subDamageCreateCount; ++i)
		{					
			// Failed loads are skipped, so a pool can start with fewer instances than its create
			// count.
			GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_subDamageName, _transform);
			if (null == _object)
			{
				continue;
			}
			_object.SetActive(false);
			_objectSubDamageList.Add(_object);
		}
		
		// Main Damage
		for (i = 0; i < _mainDamageCreateCount; ++i)
		{					
			GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_mainDamageName, _transform);
			if (null == _object)
			{
				continue;
			}
			_object.SetActive(false);
			_objectMainDamageList.Add(_object);
		}
		
		// Main Heal
		for (i = 0; i < _mainHealCreateCount; ++i)
		{					
			GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_mainHealName, _transform);
			if (null == _object)
			{
				continue;
			}
			_object.SetActive(false);
			_objectMainHealList.Add(_object);
		}
		
		// Energy Heal
		for (i = 0; i < _energyHealCreateCount; ++i)
		{					
			GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_energyHealName, _transform);
			if (null == _object)
			{
				continue;
			}
			_object.SetActive(false);
			_objectEnergyHealList.Add(_object);
		}
	}
	
	private void OnDisable()
	{
		// Clearing the cache makes the next access search the scene again.
		s_instance = null;
		StopAllCoroutines();
	}
	
	private void OnApplicationQuit()
	{
		s_instance = null;
	}
	
	private GameObject GetMainDamage()
	{
		int i;
		for (i = 0; i < _objectMainDamageList.Count; ++i)
		{
			// activeInHierarchy is also false whenever this manager's object is inactive, so every
			// pooled child then counts as free.
			if (!_objectMainDamageList[i].activeInHierarchy)
			{
				return _objectMainDamageList[i];
			}
		}

		// Every instance is in use, so one more is created and kept in the pool for later reuse.
		GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_mainDamageName, _transform);
		_object.SetActive(false);
		_objectMainDamageList.Add(_object);
		return _object;
	}
	
	private GameObject GetSubDamage()
	{
		int i;
		for (i = 0; i < _objectSubDamageList.Count; ++i)
		{
			if (!_objectSubDamageList[i].activeInHierarchy)
			{
				return _objectSubDamageList[i];
			}
		}
		
		GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_subDamageName, _transform);
		_object.SetActive(false);
		_objectSubDamageList.Add(_object);
		return _object;
	}
	
	private GameObject GetMainHeal()
	{
		int i;
		for (i = 0; i < _objectMainHealList.Count; ++i)
		{
			if (!_objectMainHealList[i].activeInHierarchy)
			{
				return _objectMainHealList[i];
			}
		}
		
		GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_mainHealName, _transform);
		_object.SetActive(false);
		_objectMainHealList.Add(_object);
		return _object;
	}
	
	private GameObject GetEnergyHeal()
	{
		int i;
		for (i = 0; i < _objectEnergyHealList.Count; ++i)
		{
			if (!_objectEnergyHealList[i].activeInHierarchy)
			{
				return _objectEnergyHealList[i];
			}
		}
		
		GameObject _object = GameUtil.GetPrefabs("Prefabs/Play/"+_energyHealName, _transform);
		_object.SetActive(false);
		_objectEnergyHealList.Add(_object);
		return _object;
	}
	
	public void SetMainDamage(Vector3 _position, float _damage, bool _critical)
	{
		int _intDamage = 0;
		// Positive values are truncated but shown as at least 1, e.g. 0.3 shows "-1" and 12.9
		// shows "-12"; zero or negative shows "-0".
		if (_damage > 1e-09f)
		{
			_intDamage = Mathf.Max(1, (int)_damage);
		}

		GameObject _object 			= GetMainDamage();
		_object.SetActive(true);
		_object.transform.position 	= new Vector3(_position.x, _position.y, 0);
		_object.SendMessage("SetView", new DamageStruct(MINUS+_intDamage.ToString(), _critical));
	}
	
	public void SetSubDamage(Vector3 _position, float _damage, bool _critical)
	{
		int _intDamage = 0;
		if (_damage > 1e-09f)
		{
			_intDamage = Mathf.Max(1, (int)_damage);
		}
		
		GameObject _object 			= GetSubDamage();
		_object.SetActive(true);
		_object.transform.position 	= new Vector3(_position.x, _position.y, 0);
		_object.SendMessage("SetView", new DamageStruct(MINUS+_intDamage.ToString(), _critical));
	}
	
	public void SetMainHeal(Vector3 _position, float _heal, bool _critical)
	{
		int _intHeal = 0;
		if (_heal > 1e-09f)
		{
			_intHeal = Mathf.Max(1, (int)_heal);
		}
		
		GameObject _object 			= GetMainHeal();
		_object.SetActive(true);
		_object.transform.position 	= new Vector3(_position.x, _position.y, 0);
		_object.SendMessage("SetView", new DamageStruct(PLUS+_intHeal.ToString(), _critical));
	}
	
	public void SetEnergyHeal(Vector3 _position, float _heal)
	{
		int _intHeal = 0;
		if (_heal > 1e-09f)
		{
			_intHeal = Mathf.Max(1, (int)_heal);
		}
		
		GameObject _object 			= GetEnergyHeal();
		_object.SetActive(true);
		_object.transform.position 	= new Vector3(_position.x, _position.y, 0);
		// Energy heals never show as critical.
		_object.SendMessage("SetView", new DamageStruct(PLUS+_intHeal.ToString(), false));
	}
}
