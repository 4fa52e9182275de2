/*
 * Caches assets loaded from asset bundles, keyed by bundle type and then by asset name, and caches
 * profile textures keyed by URL. Load and PreLoad first check the cache through
 * IsLoadedAssetobject. That check also creates the empty per-type dictionary that PrivateLoad
 * later adds to, so PrivateLoad must only run after it. PrivateLoad turns the type and name into a
 * bundle name with GetBundleName, loads the asset from a bundle AssetBundleManager already holds,
 * and records names the bundle lacks in a per-type list that Load consults first. The two
 * ClearCheck methods remove entries that IsTimeOutLoaded reports as expired, or every entry at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;

public static class ResourceManager
{
	/// <summary>
	/// Empties the asset cache, the missing-name lists and the profile textures in one step; cached
	/// entries are dropped without SetObjectNULL being called on them.
	/// </summary>
	public static void ReGameInit()
	{
		 _loadedObjectList.Clear();
		_noneBundleDic.Clear();
		_userProfileDic.Clear();
	}

	public static void ResourceLoadedListClearCheck(bool _allDelete)
	{
		// With _allDelete every cached entry gets SetObjectNULL before the outer dictionary is
		// cleared; IsLoadedAssetobject recreates the per-type dictionaries lazily on the next
		// lookup.
		if(_allDelete)
		{
			var pariter = _loadedObjectList.GetEnumerator();
			while(true == pariter.MoveNext())
			{
				var outerPair = pariter.Current;
				var innerDictionary = outerPair.Value;
				var innerPair = innerDictionary.GetEnumerator();
				while(innerPair.MoveNext())
				{
					var taskPair = innerPair.Current;
					taskPair.Value.SetObjectNULL();
				}
			}

			_loadedObjectList.Clear();
		}
		else
		{
			int clearCount = 0;
			var pariter = _loadedObjectList.GetEnumerator();
			while(true == pariter.MoveNext())
			{
				var outerPair = pariter.Current;
				var innerDictionary = outerPair.Value;
				var innerPair = innerDictionary.GetEnumerator();
				// Keys are gathered first and removed after the scan, because a Dictionary cannot
				// be changed while it is enumerated; the per-type dictionaries themselves stay,
				// even when emptied.
				List<string> deleteList = new List<string>();
				while(true == innerPair.MoveNext())
				{
					var taskPair = innerPair.Current;
					if(taskPair.Value.IsTimeOutLoaded(_unLoadedLimitSec))
						deleteList.Add(innerPair.Current.Key);
				}

				int deleteCount = deleteList.Count;

				if(deleteCount > 0)
				{
					clearCount += deleteCount;

					for(int i = 0; i < deleteCount; ++i)
					{
						innerDictionary.Remove(deleteList[i]);
					}
				}
			}

			if(clearCount > 0)
			{
				GameUtil.Log( "ResourceManager ResourceLoadedListClearCheck ======================== DeleteResourceCount  : [ " + clearCount.ToString() + " ]");
			}
		}
	}

	public static void ProfileDicClearCheck(bool _allDelete)
	{
		if(_allDelete)
		{
			_userProfileDic.Clear();
		}
		else
		{
			int clearCount = 0;

			// Same two-pass removal as the asset cache: expired URLs are collected, then removed
			// once enumeration ends.
			var pariter = _userProfileDic.GetEnumerator();
			List<string> deleteList = new List<string>();
			while(true == pariter.MoveNext())
			{
				TextureLoadedObject textureLoadedObject;
				var taskPair = pariter.Current;
				textureLoadedObject = taskPair.Value;
				if(textureLoadedObject.IsTimeOutLoaded(_unLoadedLimitSec))
					deleteList.Add(pariter.Current.Key);
			}

			int deleteCount = deleteList.Count;

			if(deleteCount > 0)
			{
				clearCount += deleteCount;

				for(int i = 0; i < deleteCount; ++i)
				{
					_userProfileDic.Remove(deleteList[i]);
				}
			}

			if(clearCount > 0)
			{
				GameUtil.Log( "ResourceManager ResourceLoadedListClearCheck ======================== DeleteResourceCount  : [ " + clearCount.ToString() + " ]");
			}
		}
	}

	/// <summary>
	/// Preloads the prefabs a character and a skill need for the given costume and returns true if
	/// at least one PreLoad call started a load; a null argument is skipped.
	/// </summary>
	public static bool PreLoadCharResource( CharBasic _charBasic, SkillBasic _skillBasic, int _costumeCode)
	{
		bool isRequest= false;
		if(_charBasic != null)
		{
			CharDesignBasic charDesign = _charBasic.GetCharDesignBasic( _costumeCode);
			if(PreLoad(BundleType.Prefab, charDesign._idleBone)) isRequest= true;
			if(PreLoad(BundleType.Prefab, charDesign._dodgeEffect)) isRequest= true;
			if(PreLoad(BundleType.Prefab, charDesign._dieEffect)) isRequest= true;
			if(PreLoad(BundleType.Prefab, charDesign._idleEffect)) isRequest= true;
		}
		if(_skillBasic != null)
		{
			SkillDesignBasic skillDesign = _skillBasic.GetSkillDesignBasic( _costumeCode);

			if(PreLoad(BundleType.Prefab, skillDesign._projectilesName)) isRequest= true;

			// A sub buff is only looked at when its main buff code is positive, so with _addBuff1
			// at 0 the effect of _addSubBuff1 is never preloaded; codes BuffInfoData cannot
			// resolve are skipped.
			if(_skillBasic._addBuff1 > 0)
			{
				BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff1);
				if(buffBasic != null)
				{
					if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
				}

				if(_skillBasic._addSubBuff1 > 0)
				{
					buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff1);
					if(buffBasic != null)
					{
						if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
					}
				}
			}

			if(_skillBasic._addBuff2 > 0)
			{
				BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff2);
				if(buffBasic != null)
				{
					if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
				}

				if(_skillBasic._addSubBuff2 > 0)
				{
					buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff2);
					if(buffBasic != null)
					{
						if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
					}
				}
			}

			if(_skillBasic._addBuff3 > 0)
			{
				BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff3);
				if(buffBasic != null)
				{
					if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
				}

				if(_skillBasic._addSubBuff3 > 0)
				{
					buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff3);
					if(buffBasic != null)
					{
						if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
					}
				}
			}

			if(_skillBasic._addBuff4 > 0)
			{
				BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff4);
				if(buffBasic != null)
				{
					if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
				}

				if(_skillBasic._addSubBuff4 > 0)
				{
					buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff4);
					if(buffBasic != null)
					{
						if(PreLoad(BundleType.Prefab, buffBasic._buffEffect)) isRequest= true;
					}
				}
			}

			if(PreLoad(BundleType.Prefab, skillDesign._targetEffect1)) isRequest= true;
			if(PreLoad(BundleType.Prefab, skillDesign._actionEffect3)) isRequest= true;
			if(PreLoad(BundleType.Prefab, skillDesign._actionEffect1)) isRequest= true;
			if(PreLoad(BundleType.Prefab, skillDesign._actionEffect2)) isRequest= true;
		}
		return isRequest;
	}

	/// <summary>
	/// Returns exactly what PreLoad returns for the given audio bundle type.
	/// </summary>
	public static bool PreLoadAudio(BundleType _type, string _audioName)
	{
		if(PreLoad(_type, _audioName))
			return true;
		return false;
	}

	/// <summary>
	/// Returns true only when a bundle load was attempted, even if that load then fails; it returns
	/// false when GameUtil.IsLowendMemoryDevice reports true, for null, empty or "none" names, and
	/// for assets already cached. It does not consult the missing-name list.
	/// </summary>
	public static bool PreLoad(BundleType _type, string _fileName)
	{
		if(GameUtil.IsLowendMemoryDevice())
			return false;

		if (string.IsNullOrEmpty(_fileName))
			return false;

		if(_fileName == "none")
			return false;

		object _returnObject = null;

		if(IsLoadedAssetobject((int)_type, _fileName, ref _returnObject))
		{
			return  false;
		}

		PrivateLoad(_type, _fileName);
		return true;
	}

	/// <summary>
	/// Names recorded as missing return null at once, cached assets come from the cache, and
	/// anything else is loaded from its bundle and cached.
	/// </summary>
	public static object Load(BundleType _type, string _fileName)
	{
		if(IsNoneFile((int)_type, _fileName))
			return null;

		object _returnObject = null;

		if(IsLoadedAssetobject((int)_type, _fileName, ref _returnObject))
		{
			return  _returnObject;
		}

		return PrivateLoad(_type, _fileName);
	}

	/// <summary>
	/// The cached original stays in the cache; each call returns a fresh instance at the origin
	/// with identity rotation.
	/// </summary>
	public static GameObject LoadBundleToGameObject(BundleType _bundleType, string _name)
	{
		GameObject originalObj = Load(_bundleType, _name) as GameObject;
		if(originalObj == null)
		{
			Debug.LogError( "LoadBundleToGameObject Not Find Asset :" + _name);
			return null;
		}

		// A missing asset is logged and null is returned without calling Instantiate.
		return GameObject.Instantiate(originalObj, Vector3.zero, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Only the cache entry is dropped, so a later Load reads the asset from the bundle again;
	/// unknown types or names are ignored.
	/// </summary>
	public static void RemoveBundleToGameObject(BundleType _bundleType, string _name)
	{
		if(_loadedObjectList.ContainsKey((int)_bundleType))
		{
			if(_loadedObjectList[(int)_bundleType].ContainsKey(_name))
			{
				_loadedObjectList[(int)_bundleType].Remove(_name);
			}
		}
	}

	/// <summary>
	/// Creates the per-type list on first use; duplicate names are not filtered.
	/// </summary>
	static void AddNoneFileName(int _type, string _fileName)
	{
		List<string> _objectList = null;

	    if(_noneBundleDic.TryGetValue(_type, out _objectList))
	    {
	    	_objectList.Add(_fileName);
	    }
	    else
	    {
	    	_objectList = new List<string>();
	    	_objectList.Add(_fileName);
	    	_noneBundleDic.Add(_type, _objectList);
	    }
	}

	static bool IsNoneFile(int _type, string _fileName)
	{
		if(_noneBundleDic.ContainsKey(_type))
		{
			List<string> _objectList = null;
			_noneBundleDic.TryGetValue(_type, out _objectList);
			if(_objectList.Contains(_fileName))
			{
				return true; 
			}
		}
		return false;
	}
	
	/// <summary>
	/// Besides the lookup, this adds an empty dictionary for a type seen for the first time, which
	/// PrivateLoad needs when it indexes _loadedObjectList by type. The name is normalized with
	/// GetFileName first, so the Voice request "Pack*line01" is looked up under "line01".
	/// </summary>
	static bool IsLoadedAssetobject(int _type, string _fileName, ref object _returnObject)
	{
		Dictionary<string, ResourceLoadedObject> _objectList = null;

		if(_loadedObjectList.ContainsKey(_type))
		{
			if(_loadedObjectList.TryGetValue(_type, out _objectList))
			{
				_fileName = GetFileName((BundleType)_type, _fileName);
				if(_objectList.ContainsKey(_fileName))
				{
					_returnObject = _objectList[_fileName].GetResourceObject();
					return true;
				}
			}
		}
		else
		{
			_loadedObjectList.Add(_type, new Dictionary<string, ResourceLoadedObject>());
		}
		return false;
	}

	/// <summary>
	/// Only Voice names change: bundle and asset are joined by '*', and the part after it is the
	/// cache key. Types without a case also pass through unchanged.
	/// </summary>
	public static string GetFileName(BundleType _type, string _fileName)
	{
		switch(_type)
		{
			case BundleType.XML:
			case BundleType.Prefab:
			case BundleType.Atlas_Ngui:
			case BundleType.Bgm:
			case BundleType.Effect_Sound:
			case BundleType.Anim:
			case BundleType.Atlas_Tk2d:
			case BundleType.BIN:
			case BundleType.Font:
			
				break;
			
			
			case BundleType.Voice:
				if (!string.IsNullOrEmpty(_fileName))
				{
					string[] strSplit = _fileName.Split('*');
					_fileName = strSplit[1];
				}

				break;
		}

		return _fileName;
	}

	/// <summary>
	/// Also rewrites _fileName for Voice, so callers must load with the same variable they pass
	/// here. Prefab "Hero_idle" maps to bundle "prefabsh"; Voice "Pack*line01" maps to bundle
	/// "pack" and _fileName becomes "line01". Types without a case return an empty string.
	/// </summary>
	public static string GetBundleName(BundleType _type, ref string _fileName)
	{
		string bundleName = string.Empty;

		switch(_type)
		{
			case BundleType.XML:
				bundleName = "xml";
				break;
			case BundleType.Prefab:
				bundleName = "prefabs";
				if (!string.IsNullOrEmpty(_fileName))
				{
					bundleName += _fileName.Substring(0, 1).ToLower();
				}
				break;

			case BundleType.Anim:
				bundleName = "anim";
				break;
			
			case BundleType.Atlas_Tk2d:
				bundleName = "atlas_tk2d";
				break;
			case BundleType.Atlas_Ngui:
				bundleName = "atlas_ngui";
				break;
			case BundleType.Bgm:
				bundleName = "bgm";
				break;
			case BundleType.Effect_Sound:
				bundleName = "effectsound";
				break;
			case BundleType.BIN:
				bundleName = "bytes";
				break;
			case BundleType.Font:
				bundleName = "font";
				break;
			case BundleType.Voice:
				if (!string.IsNullOrEmpty(_fileName))
				{
					string[] strSplit = _fileName.Split('*');
					bundleName = strSplit[0].ToLower();
					_fileName = strSplit[1];
				}
				break;
		}

		return bundleName;
	}

	static object PrivateLoad(BundleType _type, string _fileName)
	{
		object _returnObject = null;
		// The start time in ticks, which the completion log uses to report the load duration.
		_loadingWaitSeconds = System.DateTime.Now.Ticks;
	
		string _errMsg;

		// An error message is only logged; the load stops only when the bundle or its
		// m_AssetBundle is null.
		var _assetbundle = AssetBundleManager.GetLoadedAssetBundle(GetBundleName(_type, ref _fileName), out _errMsg);
		if (!string.IsNullOrEmpty(_errMsg))
		{
			GameUtil.Log("AppPatchManager  Load Err " + _errMsg);
		}

		if(_assetbundle == null)
		{
			GameUtil.Log("AppPatchManager  _assetBundle " + _type.ToString());
			return null;
		}

		if(_assetbundle.m_AssetBundle == null)
		{
			GameUtil.Log("AppPatchManager  _assetBundle.m_AssetBundle null bundleType : " + _type.ToString() + " fileName : [ " + _fileName + " ]");
			return null;
		}

		_returnObject = _assetbundle.m_AssetBundle.LoadAsset(_fileName);
		if(_returnObject == null)
		{
			// Names the bundle lacks are recorded, so that Load skips them next time.
			AddNoneFileName((int)_type, _fileName);
			return null;
		}

		_loadedObjectList[(int)_type].Add(_fileName, new ResourceLoadedObject(_returnObject));
		// Ticks are 100 ns, so dividing by 10,000,000 gives seconds: 5,000,000 elapsed ticks
		// prints 0.500.
		GameUtil.Log( "Asset Bundle First Load Complete Phone : " + _type.ToString() + "(" + _fileName +") : " + ((System.DateTime.Now.Ticks - _loadingWaitSeconds) / 10000000f).ToString("N3"));
		return _returnObject;
	}

	/// <summary>
	/// The outer key is the BundleType cast to int; the inner key is the asset name after
	/// GetFileName.
	/// </summary>
	static Dictionary <int, Dictionary<string, ResourceLoadedObject>> _loadedObjectList = new Dictionary<int, Dictionary<string, ResourceLoadedObject>>();
	static Dictionary<int, List<string>> _noneBundleDic = new Dictionary<int, List<string>>();

	#region UserProfileTexture
	static Dictionary<string, TextureLoadedObject> _userProfileDic = new Dictionary<string, TextureLoadedObject>();

	/// <summary>
	/// The first texture stored for a URL wins; later inserts for that URL are ignored until
	/// ProfileDicClearCheck or ReGameInit removes the entry.
	/// </summary>
	public static void InsertUserProfileTexture(string _url, Texture _texture)
	{
		if(_userProfileDic.ContainsKey(_url))
			return;
		
		_userProfileDic.Add(_url, new TextureLoadedObject(_texture));
	}

	public static Texture GetUserProfileTextureByURL(string _url)
	{
		TextureLoadedObject _texture = null;
		if(_userProfileDic.ContainsKey(_url))
		{
			_userProfileDic.TryGetValue(_url, out _texture);
		}
		if(_texture == null)
		{
			return null;
		}
		
		return _texture.GetTextureObject();
	}
	#endregion

	#region ResourceCheck Variable
	private readonly static int _unLoadedLimitSec = 1200; // 1200초 == 20분
	#endregion

	/// <summary>
	/// Holds DateTime ticks from the start of the most recent PrivateLoad.
	/// </summary>
	static long _loadingWaitSeconds = 0;
}
