/*
 * Renders one row of the set effect list. Awake creates _maxIcons character icons at evenly
 * stepped positions. SetCharDeckSetBasic shows the set name and one icon per required character,
 * lighting up members found in the owner's deck and greying out missing ones. Icon triggers come
 * back here and are forwarded to the list object given by SetEventTrigger, always carrying the set
 * code rather than the icon's index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleReadyExtendSetEffectItem : MonoBehaviour
{
    public UILabel          _labelName;
	public int _maxIcons;
	public Vector3 _iconScale;
	public Vector3 _startIconPosition;
	public Vector3 _nextIconPosition;
	
    /// <summary>
    /// Number of owner deck characters matched to this set, not counting friend or escort
    /// characters.
    /// </summary>
    private int _setCharCount;

	private List<GameObject> _objectIcons = new List<GameObject>();

	private GameObject _objectEventTrigger;
	private CharDeckSetBasic _charDeckSetBasic;

    public void OnClickHelpTooltip()
    {
        if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
        {
            _objectEventTrigger.SendMessage("OnSetEffectHelpTooltip", _charDeckSetBasic);

            // The help button also starts the press highlight for this set.
            OnSelectTriggerPress((uint)_charDeckSetBasic._code);
        }
    }
	
	void Awake()
	{
        Transform parentTransform = gameObject.transform;
        
        for(int i = 0; i < _maxIcons; ++i)
        {
			GameObject iconObject = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform iconTransform = iconObject.transform;
			
			iconTransform.parent = parentTransform;
			iconTransform.localScale = _iconScale;
			iconTransform.localPosition = _startIconPosition;
			
			_objectIcons.Add(iconObject);
			
			iconObject.SendMessage("SetEventTrigger", gameObject);
			iconObject.SendMessage("DisableStar");
            iconObject.SendMessage("DisableLevel");
			
			// Advances the next slot; with a start of (0,0,0) and a step of (60,0,0), icons sit at
			// x 0, 60 and 120.
			_startIconPosition += _nextIconPosition;
        }
	}
	
	// 이벤트 트리거 설정
	void SetEventTrigger(GameObject _go)
	{
		_objectEventTrigger = _go;
	}

    void SetCharDeckSetBasic(CharDeckSetBasic _basic)
    {
		_charDeckSetBasic = _basic;
		_labelName.text = _charDeckSetBasic._name;
		
        _setCharCount = 0;

        List<BattleCharData> battleCharList = BattlePlayManager.GetOwnerBattleCharList();

        // An empty member list returns early and leaves the icons as they were.
        if(_charDeckSetBasic._charCodeList.Count == 0)
        {
            return;
        }
        
        for(int i = 0, count = _charDeckSetBasic._charCodeList.Count; i < count; ++i)
        {
            // Members beyond _maxIcons get no icon.
            if(i >= _objectIcons.Count)
            {
                break;
            }

            _objectIcons[i].SetActive(true);

            // 세트 효과 적용을 정하는 캐릭터 리스트를 수정 할 수 있기 때문에 위치 수정해줌.
            bool isContain = false;
            // Member code divided by ten is compared to the deck character's unique code; for
            // example 12345 matches unique code 1234.
            int charUniqueCode = _charDeckSetBasic._charCodeList[i] / 10;
            // Every matching deck character counts, so a duplicate adds to _setCharCount more than
            // once.
            for(int j = 0, sizeJ = battleCharList.Count; j < sizeJ; ++j)
            {   
                if(battleCharList[j].GetChar() == null)
                {
                    continue;
                }
                
                if(battleCharList[j].IsBattleCharByFriend() == true)
                {
                    continue;
                }

                if(battleCharList[j].IsBattleCharByEscort() == true)
                {
                    continue;
                }

                if(battleCharList[j].GetChar().GetUniqueCode() != charUniqueCode)
                {
                    continue;
                }

                isContain = true;
                _objectIcons[i].SendMessage("SetSelectTriggerPressFunction", "OnSelectTriggerPress");
                _objectIcons[i].SendMessage("SetSelectTriggerReleaseFunction", "OnSelectTriggerRelease");
                _objectIcons[i].SendMessage("SetCharPath", battleCharList[j].GetCharDesignBasic()._uiIconImageName);
                _objectIcons[i].SendMessage("SetCharType", battleCharList[j].GetChar()._type);
                _objectIcons[i].SendMessage("SetDisable", false);
                // Unique index 1 marks an owned member; OnSelectTrigger ignores clicks carrying
                // it.
                _objectIcons[i].SendMessage("SetUniqueIndex", GameUtil.ParseUInt(1));
                _objectIcons[i].SendMessage("ShowLineEffect");
                ++_setCharCount;
            }
            
            // A missing member is drawn from base character data with design 0, disabled and
            // without press handlers.
            if(isContain == false)
            {
                CharBasic charInfo = CharInfoData.GetCharBasicByCode(_charDeckSetBasic._charCodeList[i]);
                _objectIcons[i].SendMessage("SetSelectTriggerPressFunction", string.Empty);
                _objectIcons[i].SendMessage("SetSelectTriggerReleaseFunction", string.Empty);
                _objectIcons[i].SendMessage("SetCharPath", charInfo.GetCharDesignBasic(0)._uiIconImageName);
                _objectIcons[i].SendMessage("SetCharType", charInfo._type);
                _objectIcons[i].SendMessage("SetDisable", true);
                _objectIcons[i].SendMessage("SetUniqueIndex", GameUtil.ParseUInt(0));    // 비활성화 설정.
                _objectIcons[i].SendMessage("HideLineEffect");
            }
        }
        
        // 1명이거나 0명이면 라인은 안되게 처리.
        if(_setCharCount <= 1)
        {
            for(int i = 0, count = _objectIcons.Count; i < count; ++i)
            {   
                _objectIcons[i].SendMessage("HideLineEffect");
            }
        }

        // Hides the icons past the set size, for example icons 3 and 4 when the set has 3 members.
        for(int i = _charDeckSetBasic._charCodeList.Count; i < _objectIcons.Count; ++i)
        {
            _objectIcons[i].SetActive(false);
        }
    }

	void OnSelectTrigger(uint _uniqueIndex)
	{
        // 비활성화면 Skip.
        if(_charDeckSetBasic == null)
        {
            return;
        }

        // Clicks on owned members do nothing; only the missing members, with index 0, can trigger.
        if(_uniqueIndex == 1)
        {
            return;
        }

        // Forwards only while the set is incomplete.
        if(_setCharCount < _charDeckSetBasic._charCodeList.Count)
        {
		    _objectEventTrigger.SendMessage("OnSelectTrigger", (uint)_charDeckSetBasic._code);
        }

		return;
	}
	
	void OnSelectTriggerPress(uint _uniqueIndex)
	{
		// Press and release send the set code, whatever icon was pressed.
		_objectEventTrigger.SendMessage("OnSelectTriggerPress", (uint)_charDeckSetBasic._code);
	}

	void OnSelectTriggerRelease(uint _uniqueIndex)
	{
		_objectEventTrigger.SendMessage("OnSelectTriggerRelease", (uint)_charDeckSetBasic._code);
	}
}
