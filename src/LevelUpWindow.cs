/*
 * Shows the player level-up popup. StartLevelUp records the previous level and builds three rows:
 * max deck cost, movement and bonus movement. For a normal level-up it only raises the IsLevelUp
 * flag, and StartLevelUpEventProcess must be called later to show the popup. For a mission reward
 * it waits until no delay-list object is active and then starts the popup itself. The popup opens
 * through BackButtonManager, creates the effect and NPC once, shrinks the main panel, and reveals
 * the rows one by one. Touch closing is blocked for _touchCloseSec, after which AutoCloseProcess
 * closes the popup after a further _autoCloseSec.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Data for one popup row: its label, the old value with an arrow, the new value, and whether the
/// row flickers once every row is shown.
/// </summary>
public class LevelUpObjectItem
{
	public string _name = "";
	public string _value1 = "";
	public string _value2 = "";
	public bool _isflicker = false;
	public LevelUpObjectItem(string _n, string _v1, string _v2, bool _is)
	{
		_name = _n;
		_value1 = _v1;
		_value2 = _v2;
		_isflicker = _is;
	}
}

public class LevelUpWindow : MonoBehaviour {
	private static LevelUpWindow _instance;
	/// <summary>
	/// The instance is looked up lazily by the object name LevelUpWindow. If no such object exists,
	/// it logs and returns null, and the lookup runs again on the next access.
	/// </summary>
	public static LevelUpWindow Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = GameObject.Find("LevelUpWindow");
				
				if (g != null)
				{
					_instance = GameUtil.GetSafeComponent<LevelUpWindow>(g);
				}
				else
				{
					GameUtil.Log("LevelUpWindow GUI is null");
				}
			}

			return _instance;
		}
	}

	public GameObject _objectMove;
	public GameObject _objectLevelMain;
	public GameObject _objectBackground;
	public UILabel _labelCurrntLevel;
	public GameObject[] _objectList;
	public GameObject[] _objectDelayList;
	
	public float _touchCloseSec = 2.5f;
	public string _npcName = "npc1_6";
	public float _autoCloseSec = 5f;

	private bool _isLevelup = false;
	private GameObject _objectEff;
	private GameObject _objectNPC;
	private Vector3 _pos;
	private Vector3 _v3;
	private short _prevLevel;
	private Vector3 _scale = new Vector3(0.7f,0.7f,0.7f);
	private Vector3 _listScale = new Vector3(1f,0f,1f);
	private float _currentScale;
	private float _scaleSec;
	private float _currentTime;
	private float _lerpTime;
	private Transform _tranform;
	private float _yPos = 5f;
	private float _enableTime;
	private List<LevelUpObjectItem> _itemList = new List<LevelUpObjectItem>();
	private void CreatePrefabs()
	{
		// The null check on the effect makes the effect and the NPC load only once, on the first
		// popup.
		if (_objectEff == null)
		{
			_objectEff = Instantiate(Resources.Load("Prefabs/Effect/levelup_eff", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform tr = _objectEff.transform;
			tr.parent = _objectLevelMain.transform;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
			_objectEff.SetActive(false);
			
			_objectNPC = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _npcName);
			if (_objectNPC != null)
			{
				Transform tr2 = _objectNPC.transform;
				tr2.parent = _objectLevelMain.transform;
				tr2.localScale = Vector3.one;
				tr2.localPosition = Vector3.zero;
			
				_objectNPC.SetActive(true);
			}
		}
	}
	public bool IsLevelUp()
	{
		return _isLevelup;
	}

	public bool IsWindowLive()
	{
		return _objectLevelMain.activeSelf;
	}

	public void StartLevelUp(short prevLevel, bool _isMissionReward)
	{
		_prevLevel = prevLevel;
		_tranform = _objectMove.transform;
		_pos = Vector3.zero;
		_v3 = Vector3.one;
		_scaleSec = 0.25f;
		_currentTime = 0f;
		_lerpTime = 0f;
		// Setting these fields here resets the scale animation state, which LevelUpEventProcess
		// advances but never clears.
		transform.localPosition = _pos;

		CreateList();

		if (_isMissionReward == false)
			_isLevelup = true;
		else
		{
			StopCoroutine("ShowCheckDelayObject");
			StartCoroutine("ShowCheckDelayObject");
		}
	}

	IEnumerator ShowCheckDelayObject()
	{
		while(true)
		{
			yield return null;
			// Checked once per frame. Null entries and inactive objects are ignored, so the popup
			// starts on the first frame in which no listed object is active; an empty array passes
			// at once.
			if (_objectDelayList == null)
				break;

			bool _isShow = true;
			for(int i=0,max=_objectDelayList.Length;i<max;i++)
			{
				if (_objectDelayList[i] == null)
					continue;
				else if (_objectDelayList[i].activeSelf == false)
					continue;

				_isShow = false;
				break;
			}

			if (_isShow)
				break;
		}

		StartLevelUpEventProcess();
	}

	public void StartLevelUpEventProcess()
	{
		_isLevelup = false;
		BackButtonManager.OpenWindow(gameObject);
		CreatePrefabs();
		_objectBackground.SetActive(true);
		// A delayed close left pending from the previous popup is stopped so it cannot hide this
		// popup's background.
		StopCoroutine("BackgroundInActive");
		StopCoroutine("LevelUpEventProcess");
		StartCoroutine("LevelUpEventProcess");
		StartCoroutine("TimeProcess");
	}

	private IEnumerator TimeProcess()
	{
		// OnClickBoard compares against this counter, so taps are ignored until it passes
		// _touchCloseSec (2.5 s by default).
		_enableTime = 0f;
		while(true)
		{
			_enableTime += Time.deltaTime;
			if (_enableTime > _touchCloseSec)
				break;
			yield return null;
		}

		// With the defaults, the popup closes by itself at about 2.5 + 5 = 7.5 s after it opens.
		StartCoroutine("AutoCloseProcess");
	}

	private void CreateList()
	{
		_itemList.Clear();

		// Each old value carries a trailing arrow so the two labels read as old and then new. The
		// third row has an empty old value.
		_itemList.Add(new LevelUpObjectItem(LocalTextData.GetLocalText(167), string.Format("{0}→", UserLevelupInfoData.GetLevelMaxCost(_prevLevel)), UserDataManager.UserData.GetMaxDeckCost().ToString(), false));
		_itemList.Add(new LevelUpObjectItem(LocalTextData.GetLocalText(1243), string.Format("{0}→", UserLevelupInfoData.GetLevelMovement(_prevLevel)), UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel()).ToString(), false));
		_itemList.Add(new LevelUpObjectItem(LocalTextData.GetLocalText(1247), string.Empty, UserLevelupInfoData.GetLevelBonusMovement(UserDataManager.UserData.GetLevel()).ToString(), false));
	}

	private IEnumerator LevelUpEventProcess()
	{
		_objectLevelMain.SetActive(true);
		_objectLevelMain.transform.localScale = Vector3.one;
		_labelCurrntLevel.text = System.Convert.ToString(UserDataManager.UserData.GetLevel());
		// The content starts raised by 5 per row, which is 15 for the three rows.
		_pos.y = (_yPos * _itemList.Count);
		_tranform.localPosition = _pos;
		_objectEff.SetActive(true);

		while(true)
		{
			_currentTime += Time.deltaTime;
			// The scale fraction is elapsed / 0.25. For example, after 0.125 s the scale is
			// Lerp(1, 0.7, 0.5) = 0.85 on x and y, while z stays 1.
			_lerpTime += (Time.deltaTime / _scaleSec);
			if (_currentTime >= _scaleSec)
			{
				_objectLevelMain.transform.localScale = _scale;
				break;
			}

			_currentScale = Mathf.Lerp(1,_scale.x,_lerpTime);
			_v3.x = _currentScale;
			_v3.y = _currentScale;

			_objectLevelMain.transform.localScale = _v3;
			yield return null;
		}

		// _objectList needs at least as many entries as _itemList, three here. Each row starts
		// flat (y scale 0) and is shown 0.1 s after the previous one.
		for(int i=0;i<_itemList.Count;i++)
		{
			_objectList[i].SetActive(true);
			_objectList[i].transform.localScale = _listScale;
			_objectList[i].SendMessage("SetObjectItem", _itemList[i]);
			yield return new WaitForSeconds(0.1f);
		}

		for(int i=0;i<_itemList.Count;i++)
		{
			// Flicker is triggered only once every row has been shown.
			_objectList[i].SendMessage("FlickerAction");
		}
	}
	
	public void OnClickBoard()
	{
		// If the main panel is already hidden, a tap only closes the window with
		// BackButtonManager.
		if (_objectLevelMain.activeSelf == false)
		{
			BackButtonManager.CloseWindow(gameObject);
			return;
		}

		if (_enableTime > _touchCloseSec)
		{
			StopAllCoroutines();
			_objectLevelMain.SetActive(false);
			for(int i=0;i<_objectList.Length;i++)
			{
				_objectList[i].SetActive(false);
			}

			// At level 7, hiding the background and closing the window are delayed by 0.1 s
			// through BackgroundInActive. Otherwise both happen at once.
			if (AppMonitor.instance.GetCurrentLevel() == 7)
				StartCoroutine("BackgroundInActive");
			else
			{
				BackButtonManager.CloseWindow(gameObject);
				_objectBackground.SetActive(false);
			}
		}
	}

	private IEnumerator BackgroundInActive()
	{
		yield return new WaitForSeconds(0.1f);
		BackButtonManager.CloseWindow(gameObject);
		_objectBackground.SetActive(false);
	}
	
	private IEnumerator AutoCloseProcess()
	{
		yield return new WaitForSeconds(_autoCloseSec);
		// By this time _enableTime has passed _touchCloseSec, so this call takes the closing path.
		OnClickBoard();
	}

	private void OnClose()
	{
		OnClickBoard();
	}
}
