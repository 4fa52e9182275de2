/*
 * Asset-bundle load operations that a Unity coroutine can wait on, a per-platform bundle folder
 * name, and an editor-style tool that builds a grid of battle slots and fills it with a generated
 * deck. Each operation reports progress through IsDone, and MoveNext mirrors it, so yielding an
 * operation resumes the coroutine only once it has finished. BattleDeckGeneratorTool lays out its
 * grid in Awake, then on each button click regenerates the deck in a coroutine that touches one
 * slot per frame. BattleDeckButton keeps a position and sequence for display and forwards
 * selection to a trigger object set beforehand.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : System.Collections.IEnumerator
	{
		public object Current
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returning true while unfinished keeps a coroutine that yielded this object suspended; it
		/// never advances any state itself.
		/// </summary>
		public bool MoveNext()
		{
			return !this.IsDone();
		}

		public void Reset()
		{
		}

		public abstract bool Update();

		public abstract bool IsDone();
	}
}
namespace AssetBundles
{
	using UnityEngine;

	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : Object;
	}
}
namespace AssetBundles
{
	using UnityEngine;

	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		private Object m_SimulatedObject;

		public AssetBundleLoadAssetOperationSimulation(Object simulatedObject)
		{
			this.m_SimulatedObject = simulatedObject;
		}

		/// <summary>
		/// The cast uses `as`, so asking for a type the stored object is not yields null rather
		/// than throwing.
		/// </summary>
		public override T GetAsset<T>()
		{
			return this.m_SimulatedObject as T;
		}

		/// <summary>
		/// Returns false at once because the simulated asset is already available; IsDone agrees.
		/// </summary>
		public override bool Update()
		{
			return false;
		}

		public override bool IsDone()
		{
			return true;
		}
	}
}
namespace AssetBundles
{
	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type) : base(bundleName, assetName, type)
		{
		}

		/// <summary>
		/// The inherited Update runs first so the request can progress. Once the request has
		/// finished, the manifest is published to AssetBundleManager and false signals that no
		/// further updates are needed. Until then, true keeps the operation alive.
		/// </summary>
		public override bool Update()
		{
			base.Update();
			if (this.m_Request != null && this.m_Request.isDone)
			{
				AssetBundleManager.AssetBundleManifestObject = this.GetAsset<UnityEngine.AssetBundleManifest>();
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
namespace AssetBundles
{
	public class LoadedAssetBundle
	{
		public UnityEngine.AssetBundle m_AssetBundle;

		/// <summary>
		/// Starts at 1 for the holder that created the entry.
		/// </summary>
		public int m_ReferencedCount;

		public LoadedAssetBundle(UnityEngine.AssetBundle assetBundle)
		{
			this.m_AssetBundle = assetBundle;
			this.m_ReferencedCount = 1;
		}
	}
}
namespace AssetBundles
{
	using UnityEngine;

	public class Utility
	{
		public const string AssetBundlesOutputPath = "AssetBundles";

		private static string _strUnityVersion = string.Empty;

		public static string GetPlatformName()
		{
			// The version suffix is only ever set here, so it becomes "2017". Android gives
			// "Android2017". An unlisted platform returns null from the switch, and concatenating
			// null yields just "2017".
			_strUnityVersion = string.IsNullOrEmpty(_strUnityVersion) ? "2017" : _strUnityVersion;
			return GetPlatformForAssetBundles(Application.platform) + _strUnityVersion;
		}

		private static string GetPlatformForAssetBundles(RuntimePlatform platform)
		{
			switch (platform)
			{
			case RuntimePlatform.Android:
				return "Android";

			case RuntimePlatform.IPhonePlayer:
				return "iOS";

			case RuntimePlatform.WebGLPlayer:
				return "WebGL";

			case RuntimePlatform.WindowsPlayer:
				return "Windows";

			case RuntimePlatform.OSXPlayer:
				return "OSX";

			default:
				return null;
			}
		}
	}
}

public class BattleDeckGeneratorTool : MonoBehaviour
{
	public UIInput _uiInputBattleValue;

	public UIInput _uiInputFormationType;

	public UIInput _uiInputRandomSeed;

	public UIInput _uiInputXmlIndex;

	public UILabel _labelResultLevel;

	public UILabel _labelResultBattleValue;

	public Transform _transformDeckGrid;

	public TeamType _teamType;

	public int _maxGrid;

	public Vector3 _itemRotate;

	public float _moveWidth;

	public float _moveHeight;

	public float _moveWidhtToHeight;

	private List<Vector3> _itemGridPosList = new List<Vector3>();

	private List<GameObject> _itemGridList = new List<GameObject>();

	private List<BattleCharData> _battleCharDataList = new List<BattleCharData>();

	private float _gridZPos = 450f;

	private void Awake()
	{
		int i = 0;
		int j = 0;
		// Integer division drops any remainder, so _maxGrid 10 still gives 3 columns of 3 rows,
		// which is 9 slots.
		int columnCount = _maxGrid / 3;
		for (i = 0; i < columnCount; i++)
		{
			for (j = 0; j < 3; j++)
			{
				GameObject objectGridItem = Object.Instantiate(Resources.Load("Prefabs/Play/BattleGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				Transform gridItemTransform = objectGridItem.transform;
				gridItemTransform.parent = _transformDeckGrid;
				// The list index of a slot is i*3+j. Each new slot sits 0.001 nearer in z than the
				// previous one, so overlapping items draw in a fixed order.
				gridItemTransform.localPosition = new Vector3(_moveWidhtToHeight * (float)j + (float)i * _moveWidth, _moveHeight * (float)j, _gridZPos - 0.001f * (float)_itemGridList.Count);
				gridItemTransform.localScale = Vector3.one;
				gridItemTransform.localRotation = Quaternion.identity;
				gridItemTransform.Rotate(_itemRotate);
				objectGridItem.SetActive(true);
				objectGridItem.SendMessage("SetFormationHide");
				objectGridItem.SendMessage("HideTargetFlicker");
				_itemGridList.Add(objectGridItem);
				// z is dropped here; the character pass supplies its own depth offset.
				_itemGridPosList.Add(new Vector3(gridItemTransform.localPosition.x, gridItemTransform.localPosition.y, 0f));
			}
		}
		for (i = 0; i < _itemGridPosList.Count; i++)
		{
			Vector3 gridPos = _itemGridPosList[i];
			BattleCharData battleCharData = new BattleCharData();
			_battleCharDataList.Add(battleCharData);
			GameObject objectGridChar = Object.Instantiate(Resources.Load("Prefabs/Play/BattleGridChar", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform gridCharTransform = objectGridChar.transform;
			gridCharTransform.parent = _transformDeckGrid;
			// For slot index 4, that is column 1 and row 1, the z offset is -10+1-50 = -59. Later
			// rows sit well in front, and later columns only slightly behind.
			gridCharTransform.localPosition = gridPos + new Vector3(0f, -6f, (float)(-10 + i / 3 + -50 * (i % 3)));
			gridCharTransform.localScale = Vector3.one;
			gridCharTransform.localRotation = Quaternion.identity;
			gridCharTransform.Rotate(_itemRotate);
			objectGridChar.SetActive(true);
			if (_itemRotate.y == 180f)
			{
				objectGridChar.SendMessage("ReverseDepth");
				objectGridChar.SendMessage("ReverseRotate");
			}
			objectGridChar.SendMessage("SetTeam", _teamType);
			objectGridChar.SendMessage("SetOwner", false);
			objectGridChar.SendMessage("SaveDefaultColor");
			objectGridChar.SendMessage("SetDepthZero");
			objectGridChar.SendMessage("SetDirectDie");
			battleCharData.SetCharObject(objectGridChar);
		}
	}

	public void OnButtonClicked()
	{
		// Stops any generation still in progress before a new one starts. If int.Parse then throws
		// on non-numeric input, no new coroutine begins.
		StopAllCoroutines();
		StartCoroutine("CreateGenerator", BattleDeckGeneratorData.GetGeneratorDeckList(int.Parse(_uiInputFormationType.value), int.Parse(_uiInputBattleValue.value), int.Parse(_uiInputRandomSeed.value), int.Parse(_uiInputXmlIndex.value)));
	}

	private System.Collections.IEnumerator CreateGenerator(List<SimpleBattleData> _battleDeck)
	{
		int i = 0;
		int _totalBattleCharCount = _battleCharDataList.Count;
		// Clears each occupied slot, yielding a frame after each removal.
		for (i = 0; i < _totalBattleCharCount; i++)
		{
			if (_battleCharDataList[i].GetChar() != null)
			{
				_battleCharDataList[i].DeckOut();
				yield return null;
			}
		}
		short _resultLevel = 0;
		int _resultBattleValue = 0;
		_totalBattleCharCount = _battleDeck.Count;
		for (i = 0; i < _totalBattleCharCount; i++)
		{
			SimpleBattleData battleData = _battleDeck[i];
			// Only the last entry's level survives, so the label shows that value, or 0 for an
			// empty deck.
			_resultLevel = battleData._level;
			// _position indexes the slot list directly. It must lie within 0 to slot count minus
			// 1, or the indexer throws.
			BattleCharData battleCharData = _battleCharDataList[_battleDeck[i]._position];
			battleCharData.SetBattleChar(_battleDeck[i]);
			battleCharData.GetCharObject().SendMessage("SetBattleCharData", battleCharData);
			_resultBattleValue += battleCharData.GetCharacterValue(false);
			yield return null;
		}
		_labelResultLevel.text = _resultLevel.ToString();
		_labelResultBattleValue.text = _resultBattleValue.ToString();
	}
}

public class BattleDeckButton : MonoBehaviour
{
	public UILabel _labelPosition;

	private int _deckPosition;

	private int _deckSequence;

	private GameObject _objectEventTrigger;

	private void Start()
	{
	}

	private void SetPosition(int _position)
	{
		_deckPosition = _position;
		// Both setters rebuild the same label, so position 4 with sequence 2 shows "4 : 2"
		// whichever is set last.
		_labelPosition.text = _deckPosition + " : " + _deckSequence;
	}

	private void SetSequence(int _sequence)
	{
		_deckSequence = _sequence;
		_labelPosition.text = _deckPosition + " : " + _deckSequence;
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private void OnSelect(bool _select)
	{
		if (_select)
		{
			// Fires only on selection, not on deselection. SetEventTrigger must have run first, or
			// the null trigger throws here.
			_objectEventTrigger.SendMessage("OnEventTrigger", _deckPosition);
		}
	}
}
