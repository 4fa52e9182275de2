using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowEffectUpgrade : MonoBehaviour
{
    public Animation _animParent;
    public Animation _animation;
    public GameObject[] _objectStar;

    public GameObject _spriteChar;

    public GameObject _objectBeforeSort;
    public GameObject _objectAfterSort;

    public UILabel _labelBeforeLevel;
    public UILabel _labelAfterLevel;

    public UILabel _labelBeforeMaxLevel;
    public UILabel _labelAfterMaxLevel;


    private List<string> _animationNameList = new List<string>();

    public string _silverStarName;
    public string _goldStarName;
    public string _violetStarName;

    public GameObject _objectButtonClose;
    public GameObject _objectButtonResult;
    public GameObject _objectSkipButton;

    GameObject _eventTrigger;

    int _listArray;

    /// <summary>
    /// Subtracted from a character's star count to pick a clip. Star 2 maps to clip 0 and star 4
    /// maps to clip 2. Star counts below 2 are clamped to clip 0.
    /// </summary>
    readonly int _starAnimIndex = 2;
    int _animationIndex;
    
    public float _delaySec = 2.0f;


    /// <summary>
    /// Set by SetEffect and cleared by CharUpgradeEffectEnd. While it is true, OnClose,
    /// OnResultPopupClose and OnResultPopupOpen do nothing, so the sequence cannot be closed or
    /// altered halfway.
    /// </summary>
    bool _isUpgradeEvent;


    // 캐릭터 진화 데이터
    GrowEffectWindowData _growEffectData;

    // 캐릭터 진화시 WidgetCharIcon List
    public GameObject _objectCharIconParent;
    public Transform[] _transformCharIconArray;
    private List<GameObject> _charIconList = new List<GameObject>();

    /// <summary>
    /// Hides every button each time the object is enabled. CharUpgradeEffectEnd shows the close and
    /// result buttons again once the sequence finishes.
    /// </summary>
    protected void OnEnable()
	{
        _objectSkipButton.SetActive(false);
        _objectButtonClose.SetActive(false);
        _objectButtonResult.SetActive(false);

        _objectCharIconParent.SetActive(true);
	}

    void Awake()
    {
        // Clip names are stored in the order the Animation component enumerates them, and
        // SetCharUpgradeEffect indexes this order by star count.
        foreach (AnimationState animState in _animation) 
        {
            _animationNameList.Add(animState.clip.name);
        }

        InitCharIcon();
    }

    void InitCharIcon()
    {
        if (_transformCharIconArray == null)
            return;

        for (int i = 0, icount = _transformCharIconArray.Length; i < icount; i++)
        {
            // Creates one icon per slot transform. The parent is set first so that the following
            // local scale and position place the icon at its slot's origin at unit scale.
            var _icon = GameObject.Instantiate(Resources.Load("Prefabs/CharUpgrade/GrowEffectUpgradeCharItem", typeof(GameObject)) as GameObject,
                Vector3.zero,
                Quaternion.identity) as GameObject;

            Transform _trans = _icon.transform;
            _trans.parent = _transformCharIconArray[i];

            _trans.localScale = Vector3.one;
            _trans.localPosition = Vector3.zero;

            _charIconList.Add(_icon);
        }
    }

    void SetEventTrigger(GameObject _object)
    {
        // This object later receives OnCloseGrowEffect when the popup is closed.
        _eventTrigger = _object;
    }

    /// <summary>
    /// 팝업 닫기 버튼 이벤트
    /// </summary>
    public void OnClose()
    {
        if (_isUpgradeEvent == false) 
        {
            // 결과 팝업에 Close 이벤트 전달
            if (_eventTrigger != null)
            {
                _eventTrigger.SendMessage("OnCloseGrowEffect");
            }

            gameObject.SetActive(false);
        }
    }

    public void OnResultPopupClose()
    {
        if (_isUpgradeEvent == false)
        {
            _objectCharIconParent.SetActive(false);
        }
    }

    public void OnResultPopupOpen()
    {
        if (_isUpgradeEvent == false)
        {
            _objectCharIconParent.SetActive(true);

            // Blanks as many icons as there are characters in the current data.
            for (int i = 0, icount = _growEffectData.GetCharIndexList().Count; i < icount; i++)
            {
                _charIconList[i].SendMessage("SetEmpty", true);
            }
        }
    }

    /// <summary>
    /// 스킵버튼 클릭시 예외처리.
    /// _listArray 값을 끝값으로 변경시켜
    /// 마지막 캐릭터의 연출을 보여주고 종료한다.
    /// </summary>
    public void OnClickSkip()
    {
        // Stops the WaitNextEffect chain and moves the cursor to the last character.
        // CharUpgradeEffectEnd then restores the buttons and icons, and the last character's
        // effect plays once with no chain restarted. For example, with 3 characters the cursor
        // becomes 2, so the third is shown.
        StopAllCoroutines();

        _listArray = _growEffectData.GetCharIndexList().Count-1;

        CharUpgradeEffectEnd();

        if (_listArray < _growEffectData.GetCharIndexList().Count)
            SetCharUpgradeEffect();

    }

    void AnimationStarInit(int _gType)
    {
        for (int i = 0, icount = _objectStar.Length; i < icount; i++)
        {
            if (_objectStar[i] == null)
                continue;

            _objectStar[i].SetActive(true);

            // Violet must match exactly, while any type at or above gold uses gold sprites. Sprite
            // names get a 1-based suffix, so star 0 uses the name plus "1".
            if (_gType == (int)EVOLUTION_TYPE.GT_VIOLET)
                _objectStar[i].SendMessage("ChangeSpriteByName", _violetStarName + (i + 1).ToString());
            else if (_gType >= (int)EVOLUTION_TYPE.GT_GOLD)
                _objectStar[i].SendMessage("ChangeSpriteByName", _goldStarName + (i + 1).ToString());
            else
                _objectStar[i].SendMessage("ChangeSpriteByName", _silverStarName + (i + 1).ToString());

            // Each star is left inactive with its local x reset to 0 after its sprite is chosen.
            _objectStar[i].SetActive(false);

            Transform t = _objectStar[i].transform;
            t.localPosition = new Vector3(0, t.localPosition.y, t.localPosition.z);
        }
    }

    /// <summary>
    /// 결과 팝업에서 넘겨 받은 데이터로 effect를 출력한다.
    /// </summary>
    /// <param name="_data"></param>
    void SetEffect(GrowEffectWindowData _data)
    {
        // Entry point: stores the data, raises the busy flag, hides the icon list and starts from
        // the first character.
        GameUtil.PlayAudio(SoundType.ST_EFFECT, "ui_chargrowsuccess");

        _isUpgradeEvent = true;

        _growEffectData = _data;
        _objectCharIconParent.SetActive(false);
        _listArray = 0;
        SeCharUpgradeResultEffect();
    }

    
    /// <summary>
    /// Plays the character at the cursor, then WaitNextEffect calls back here once the animation
    /// stops, so the characters play one after another. StopCoroutine by name keeps a single waiter
    /// running. After the last character, CharUpgradeEffectEnd runs.
    /// </summary>
    void SeCharUpgradeResultEffect()
    {
        if (_listArray < _growEffectData.GetCharIndexList().Count)
        {
            SetCharUpgradeEffect();

            StopCoroutine("WaitNextEffect");
            StartCoroutine("WaitNextEffect");

            // Skipping only makes sense when there are at least two characters.
            if (1 < _growEffectData.GetCharIndexList().Count)
                _objectSkipButton.SetActive(true);
        }
        else
        {
            CharUpgradeEffectEnd();
        }
    }

    void SetCharUpgradeEffect()
    {
        if (_growEffectData == null)
            return;

        if (_animParent)
        {
            _animParent.Stop();
            _animParent.Play();
        }

        List<uint> indexList = _growEffectData.GetCharIndexList();

        if (indexList == null)
            return;

        if (_listArray < 0 || _listArray >= indexList.Count)
            return;

        // The post-increment advances the cursor before any of the checks below, so an early
        // return still moves the chain on to the next character.
        CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex(indexList[_listArray++]);

        if (_charInven == null)
            return;

        if (_charInven.GetCharBasic() == null)
            return;

        CharBasic _beforeChar = CharInfoData.GetBeforeEvolutionCharByCode(_charInven.GetCharBasic()._code);

        if (_beforeChar == null)
            return;

        if (_beforeChar._growthInfo == null)
            return;

        // The pre-evolution form is shown at its own max level, and the evolved form starts at
        // level 1.
        _labelBeforeLevel.text = string.Format("{0}/", _beforeChar._growthInfo._maxLevel); ;
        _labelAfterLevel.text = string.Format("{0}/", 1); ;

        _labelBeforeMaxLevel.text = _beforeChar._growthInfo._maxLevel.ToString();
        _labelAfterMaxLevel.text = _charInven.GetCharBasic()._growthInfo._maxLevel.ToString();

        // Sort is sent after the label texts change, so the layout uses the new widths.
        _objectBeforeSort.SendMessage("Sort");
        _objectAfterSort.SendMessage("Sort");

        AnimationStarInit(_charInven.GetCharBasic()._growType);

        _spriteChar.SendMessage("ChangeSpriteByPath", _charInven.GetCharDesignBasic()._uiCardImageName);

        // For example, 5 stars minus 2 selects clip 3. The bounds check skips playback when there
        // are fewer clips than that.
        _animationIndex = Mathf.Max(0, _charInven.GetCharBasic()._star - _starAnimIndex);
        if (_animationIndex < 0 || _animationIndex >= _animationNameList.Count)
            return;

        _animation.Stop();
        _animation.Play(_animationNameList[_animationIndex]);
    }

    void CharUpgradeEffectEnd()
    {
        if (_growEffectData == null)
            return;

        // Clearing the flag re-enables the close and result-popup handlers.
        _isUpgradeEvent = false;

        _objectSkipButton.SetActive(false);
        _objectButtonClose.SetActive(true);
        _objectButtonResult.SetActive(true);
        _objectCharIconParent.SetActive(true);

        List<uint> indexList = _growEffectData.GetCharIndexList();


        if (indexList != null)
        {
            // Each icon gets the character index at the same position. Characters beyond the
            // number of icon slots get no icon.
            for (int i = 0, icount = indexList.Count; i < icount; i++)
            {
                if (i >= _charIconList.Count)
                    break;

                _charIconList[i].SendMessage("SetIcon", indexList[i]);
            }

            // char card가 1개 이면 카드 리스트를 끈다
            if (1 >= _growEffectData.GetCharIndexList().Count)
            {
                _objectCharIconParent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Yields one frame at a time while the clip plays. If nothing is playing, it advances to the
    /// next character on the same frame.
    /// </summary>
    IEnumerator WaitNextEffect()
    {
        while (_animation.isPlaying)
        {
            if (_animation.isPlaying)
                yield return null;
        }

        SeCharUpgradeResultEffect();
    }
}
