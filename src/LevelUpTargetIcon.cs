/*
 * Shows the character chosen as the level-up target. Awake creates a CharIcon child with its
 * collider turned off. SetInvenIndex either shows the empty slot for index 0 or fills the icon
 * from the inventory entry and brings in the level gauge. Add, Remove and InitExpertValue keep a
 * running experience total and forward it to the gauge while it is active. ShowGauge sends the
 * total again when the gauge appears, so values added before then are kept. MoveProcess eases the
 * icon to its slot over 0.2 s, and OnSelectTrigger forwards unselects to the object given by
 * SetEventTrigger.
 */
using UnityEngine;
using System.Collections;

public class LevelUpTargetIcon : MonoBehaviour {

	public GameObject _objectNull;
	public GameObject _objectFocus;
	public GameObject _objectLevelGauge;
	public GameObject _objectInfoIcon;
	private GameObject _objectCharIcon;
	private GameObject _objectEventTrigger;

	private int _stuffExpert = 0;
	private CharInvenBasic _charInvenBasic;
	private Transform _transform;
	private void Awake()
	{
		_transform = transform;
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform charIconTr = _objectCharIcon.transform;
		charIconTr.parent = _transform;
		charIconTr.localScale = new Vector3(1f,1f,1f);
		charIconTr.localPosition = new Vector3(0f,0f,0f);
		_objectCharIcon.SendMessage("OnColliderEnabled", false);
		_objectCharIcon.SetActive(false);
	}
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private void OnEnable()
	{
		// On each enable the experience total and the icon position go back to their starting
		// values. The position is skipped if Awake has not yet cached the transform.
		_stuffExpert = 0;
		StopAllCoroutines();
		if(_transform) {
			_transform.localPosition = new Vector3(-190f,86,0f);
		}
	}
	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}
	private void SetInvenIndex(uint _index)
	{
		// Index 0 means no target. It shows the empty and focus markers, hides the icon and gauge,
		// and drops the cached inventory entry.
		if (_index == 0)
		{
			_charInvenBasic = null;
			_objectNull.SetActive(true);
			_objectFocus.SetActive(true);
			_objectCharIcon.SetActive(false);
			_objectLevelGauge.SetActive(false);
			StopAllCoroutines();
			StartCoroutine("MoveProcess", new Vector3(-100f, 90f, 0f));
			return;
		}
		
		_objectNull.SetActive(false);
		_objectFocus.SetActive(false);
		_objectCharIcon.SetActive(true);
		// A missing inventory entry is only logged. The icon is still shown and the gauge still
		// starts, so the gauge receives null.
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
		
		if (_charInvenBasic == null)
		{
			GameUtil.Log("LevelUpTarget - SetInvenIndex Inven = null");
		}
		else
		{
			CreateButton();
		}

		// Running coroutines are stopped first so that an earlier move or gauge reveal cannot
		// finish after this one.
		StopAllCoroutines();
		StartCoroutine("ShowGauge");
		StartCoroutine("MoveProcess", new Vector3(-195f, 90f, 0f));
	}

	private void CreateButton()
	{
		if (_charInvenBasic != null)
		{
			CharBasic charBasic = _charInvenBasic.GetCharBasic();
			
			if (charBasic == null)
			{
				GameUtil.Log("LevelUpTarget - CreateButton Char 1 = null");
				return;
			}
			
			_objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
			_objectCharIcon.SendMessage("SetStar", charBasic);
			_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", charBasic._type);
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(),charBasic._growthInfo._maxLevel));
			_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
			_objectCharIcon.SendMessage("SetRune", _charInvenBasic);
		}
	}
	private void OnSelectTrigger(uint _uniqueIndex)
	{
		_objectEventTrigger.SendMessage("OnUnSelectTarget", _uniqueIndex);
	}
	private void InitExpertValue()
	{
		_stuffExpert = 0;
	}
	
	private void AddExpertValue(int _expert)
	{
		_stuffExpert += _expert;
		
		if (_objectLevelGauge.activeSelf)
		{
			_objectLevelGauge.SendMessage("SetStuffExpert", _stuffExpert);
		}
	}
	
	private void RemoveExpertValue(int _expert)
	{
		_stuffExpert -= _expert;
		// The total is clamped at zero. For example, a total of 30 minus 50 gives -20, which is
		// logged and reset to 0.
		if (_stuffExpert < 0)
		{
			GameUtil.Log("RemoveExpertValue Minus Error : " + _stuffExpert);
			_stuffExpert = 0;
		}
		
		if (_objectLevelGauge.activeSelf)
		{
			_objectLevelGauge.SendMessage("SetStuffExpert", _stuffExpert);
		}
	}
	
	private IEnumerator MoveProcess(Vector3 _target)
	{
		float _sec = 0.2f;
		float _currentTime = 0f;
		Vector3 _startPos = _transform.localPosition;
		while(true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _sec)
			{
				_transform.localPosition = _target;
				break;
			}
			// With t = elapsed / 0.2, the fraction of the way covered is 1 - cos(t × 90°). At t =
			// 0.5 that is 1 - cos 45° ≈ 0.29, so the move starts slowly and speeds up until it
			// snaps to the target at 0.2 s.
			_transform.localPosition = _startPos - ((_startPos - _target) * (1 - Mathf.Cos((_currentTime / _sec) * 90.0f * Mathf.Deg2Rad)));
			yield return null;
		}
		
		// Both targets passed in by SetInvenIndex, -100 and -195, have a nonzero x, so every move
		// made from there shows the info icon.
		if (_target.x != 0f)
		{
			_objectInfoIcon.SetActive(true);
		}
		else
		{
			_objectInfoIcon.SetActive(false);
		}
		
		yield return new WaitForSeconds(_sec);
		GameUtil.ReverseZPosByTranform(this.transform);
	}
	
	private IEnumerator ShowGauge()
	{
		// This delay matches MoveProcess's 0.2 s travel, so the gauge appears once the icon has
		// settled.
		yield return new WaitForSeconds(0.2f);
		_objectLevelGauge.SetActive(true);
		_objectLevelGauge.SendMessage("SetCharInvenData", _charInvenBasic);
		_objectLevelGauge.SendMessage("SetStuffExpert", _stuffExpert);
	}
}
