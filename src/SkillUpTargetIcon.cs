/*
 * A slot for the character chosen as the skill growth target. Awake creates a hidden character
 * icon with its collider off. SetInvenIndex shows the empty and focus markers for index 0, or
 * otherwise fills the icon from the inventory entry. A tap on the icon is forwarded to the event
 * trigger as an unselect. MoveProcess slides the slot to a new position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillUpTargetIcon : MonoBehaviour
{
    public GameObject _objectNull;
    public GameObject _objectFocus;

    GameObject _objectCharIcon;
	GameObject _objectEventTrigger;
    CharInvenBasic _charInvenBasic;

    // cache
    Transform _transform;

    void Awake()
    {
        _transform = transform;

        _objectCharIcon = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        Transform _childT = _objectCharIcon.transform;
        _childT.parent = _transform;
        _childT.localScale = new Vector3(1f, 1f, 1f);
        _childT.localPosition = new Vector3(0f, 0f, 0f);
        _objectCharIcon.SendMessage("OnColliderEnabled", false);
        _objectCharIcon.SetActive(false);
    }

	/// <summary>
	/// Any running move is stopped whenever the object is destroyed, disabled or enabled.
	/// </summary>
	void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnDisable() 
	{
        StopAllCoroutines();
    }

    void OnEnable()
    {
        StopAllCoroutines();
    }


    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

	void SetInvenIndex(uint _index)
    {
        if (_index == 0)
        {
            _charInvenBasic = null;

            _objectNull.SetActive(true);
            _objectFocus.SetActive(true);
            _objectCharIcon.SetActive(false);
        }
        else
        {
            _objectNull.SetActive(false);
            _objectFocus.SetActive(false);
            _objectCharIcon.SetActive(true);

            _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);

            // A missing entry is only logged, and the icon stays visible with whatever data it
            // last held.
            if (_charInvenBasic == null)
            {
                GameUtil.Log("SkillUpTarget - SetInvenIndex Inven = null");
            }
            else
            {
                CreateButton();
            }


        }
    }

    void CreateButton()
    {
        if (_charInvenBasic != null)
        {
            CharBasic _character = _charInvenBasic.GetCharBasic();
			if (_character == null)
			{
				GameUtil.Log("SkillUpTarget - CreateButton Char 1 = null");
				return;
			}
			
            _objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
            _objectCharIcon.SendMessage("SetStar", _character);
            _objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
            _objectCharIcon.SendMessage("SetCharType", _character._type);
            _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _character._growthInfo._maxLevel));
            _objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
            _objectCharIcon.SendMessage("SetRune", _charInvenBasic);
        }
    }

	// from char icon trigger, unselect tartget 
	void OnSelectTrigger(uint _uniqueIndex)
	{
		// The event trigger must already be set through SetEventTrigger.
		_objectEventTrigger.SendMessage("OnUnSelectTarget", _uniqueIndex);
	}

    IEnumerator MoveProcess(Vector3 _target)
    {
        float _sec = 0.2f;
        float _currentTime = 0.0f;
        // The start point is taken when the coroutine begins, so each move starts from wherever
        // the slot currently is.
        Vector3 _startPos = _transform.localPosition;

        while(true)
        {
            _currentTime += Time.deltaTime;

            if(_currentTime >= _sec)
            {
                _transform.localPosition = _target;
                break;
            }

            // This eases in: the fraction 1 - cos(t / 0.2 · π/2) grows slowly at first, so at 0.1
            // s it is about 0.29 and the slot is 29% of the way there.
            _transform.localPosition = _startPos - (_startPos - _target) * (1f - Mathf.Cos((_currentTime / _sec) * (Mathf.PI * 0.5f)));
           
            yield return null;
        }

        // After reaching the target it waits another 0.2 s before reversing the z position.
        yield return new WaitForSeconds(_sec);

        GameUtil.ReverseZPosByTranform(transform);
    }
}
