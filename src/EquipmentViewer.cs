/*
 * Fills an equipment detail window from one equipment record: background color by usable character
 * type, name, stats, main and optional second icon, star sprite, enhancement level, star and grade
 * frame lines, and a grade effect. Four private entry points choose the record: an equipment
 * inventory index, a record passed in directly, a ViewerCardInfo, or the first code of a rune
 * parsing group. The first three draw through CreateWindow, and the last draws a main record
 * itself using the same rules. _invenIndex and _equipmentBasic remember what is shown, so repeated
 * index calls can skip redrawing, and OnDisable clears them. Grade effects are instantiated only
 * when first needed and then cached per grade index.
 */
using System;
using UnityEngine;


public class EquipmentViewer : MonoBehaviour
{

    #region public 멤버 변수

    // 장비 보여지는 Window중 작은 메뉴
    public GameObject _objectEquipmentSmallMenu;

    // 장비 Icon
    public GameObject _objectIcon;

    // 장비 결투 Icon
    public GameObject _objectIcon2;

    // 장비 별 Icon
    public UISprite _spriteStar;

    // 장비 레벨에 대한 Window Object
    public GameObject _objectLevel;

    // 장비 스탯을 보여줄 Window Object
    public GameObject _objectStat;

    // 장비등급에 따른 등급 판에 대한 Window UISprite
    public UISprite _spriteBack;

    // 장비 성급에 따른 선에 대한 Window Sprite
    public UISprite _spriteWindowLine;

    // 장비 등급에 따른 선에 대한 Window Sprite
    public UISprite _spriteGradeLine;

    // 장비에 대한 이름
    public UILabel _labelName;

    // 장비 타입에 따른 Back 색상
    public Color[] _backColorTypes;

    // 장비 성급에 따른 선(Window)의 이미지
    public string[] _stringWindowLine;

    // 장비 등급에 따른 선(Grade)의 이미지
    public string[] _stringGradeLine = new string[7];

    // 장비 등급에 따른 이펙트 이미지
    public string[] _stringGradeLineEffect = new string[7];

    #endregion

    #region private 멤버 변수

    // 장비 인벤토리 
    private uint _invenIndex;

    // 장비 기본 클래스
    private EquipmentBasic _equipmentBasic;

    // 장비 성급에 대한 이미지 이름
    private string _iconName = "icon_star_gold";

    /// <summary>
    /// Set only by SetEquipmentBasicBySmallMenu from the card's character inventory index. Its
    /// slots supply the fallback equipment code when the card carries neither another inventory
    /// index nor a code.
    /// </summary>
    private CharInvenBasic _charInvenBasic;

    /// <summary>
    /// Cache of instantiated grade effect objects, indexed like _stringGradeLineEffect by grade
    /// minus one. Slots stay null until needed and are not cleared by OnDisable, so later calls
    /// reuse them instead of loading the prefab again.
    /// </summary>
    private GameObject[] _objectGradeLineEffect = new GameObject[7];
    #endregion

    private void OnDisable()
    {
        // Zeroing the index and dropping the record means the next SetEquipInvenIndex call, even
        // with the same index, sees a change and redraws.
        _invenIndex = 0;
        _equipmentBasic = null;
        _charInvenBasic = null;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Redraws only when the index or the record reference differs from what is shown, so two calls
    /// with index 12 and an unchanged entry draw once. The other entry points store index 0, so any
    /// nonzero index after them redraws.
    /// </summary>
    private void SetEquipInvenIndex(uint _index)
    {
        _charInvenBasic = null;
        
        EquipInvenBasic _equipInvenBasic;
        _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_index);
        if(_equipInvenBasic == null)
        {
            GameUtil.Log("EquipmentViewer EquipInvenBasic == null : " + _invenIndex);
            return;
        }
        if(_invenIndex != _index || _equipmentBasic != _equipInvenBasic.GetBasic())
        {
            // The index and record are stored before the null check below, so if GetBasic returns
            // null the viewer keeps that index with no record and draws nothing.
            _invenIndex = _index;

            _equipmentBasic = _equipInvenBasic.GetBasic();
            if(_equipmentBasic == null)
            {
                GameUtil.Log("EquipmentViewer EquipmentBasic == null : " + _equipInvenBasic.GetCode());
                return;
            }

            // The small menu is hidden here, and only SetEquipmentBasicBySmallMenu turns it back
            // on.
            _objectEquipmentSmallMenu.SetActive(false);
            CreateWindow();
        }
    }

    /// <summary>
    /// Always redraws. Resetting the index to 0 makes a later SetEquipInvenIndex call with any
    /// nonzero index redraw.
    /// </summary>
    private void SetEquipmentBasic(EquipmentBasic _basic)
    {
        _invenIndex = 0;
        _equipmentBasic = _basic;
        _charInvenBasic = null;

        _objectEquipmentSmallMenu.SetActive(false);
        CreateWindow();
    }

    private void SetEquipmentBasicBySmallMenu(ViewerCardInfo _viewerInfo)
    {
        _objectEquipmentSmallMenu.SetActive(false);

        _charInvenBasic = null;
        _invenIndex = 0;
        // The small menu is shown and given the card info only when AppMonitor reports level 6. In
        // every other level it stays hidden.
        if (AppMonitor.instance.GetCurrentLevel() == 6)
        {
            _objectEquipmentSmallMenu.SetActive(true);
            _objectEquipmentSmallMenu.SendMessage("SetSmallMenu", _viewerInfo);
        }
        
        if(_viewerInfo.GetCharInvenIndex() != 0)
        {
            _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerInfo.GetCharInvenIndex());
        }

        // Source priority is another inventory index first, then an equipment code, then a slot of
        // the character inventory.
        if (_viewerInfo.GetOtherInvenIndex() != 0)
            {
                EquipInvenBasic _basic = EquipInvenManager.GetEquipInvenByIndex(_viewerInfo.GetOtherInvenIndex());
                // When this is the same record reference already shown, the method returns before
                // CreateWindow and the window stays as drawn, although the small menu and
                // _charInvenBasic were already updated above.
                if (_basic.GetBasic() == _equipmentBasic)
                {
                    return;
                }
                _equipmentBasic = _basic.GetBasic();
            }
            else if (_viewerInfo.GetCode() != 0)
            {
                this._equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_viewerInfo.GetCode());
            }
            else
            {
                GameUtil.Log("EquipmentViewer SetEquipmentBasicByViewerCardInfo :  Find UseSetting Point!!");
                int _useSlot = 0;
                if (_charInvenBasic != null)
                {
                    // A count of 1 picks slot 2 and any other count picks slot 1. With no
                    // character inventory or an empty slot, _useSlot stays 0 and the current
                    // record is left unchanged.
                    if (_viewerInfo.GetCount() != 1)
                    {
                        _useSlot = _charInvenBasic.GetSlot1();
                    }
                    else
                    {
                        _useSlot = _charInvenBasic.GetSlot2();
                    }
                }
                if (_useSlot != 0)
                {
                    _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_useSlot);
                }
            }
        // Every branch except the early return above reaches this call, so the current record is
        // redrawn even when no new one was found.
        CreateWindow();
    }

    /// <summary>
    /// Draws everything from _equipmentBasic. It uses _mainBasic for looks and _subBasic only for
    /// the enhancement level. A null record logs and leaves all widgets as they were.
    /// </summary>
    private void CreateWindow()
    {
        if (null == _equipmentBasic)
        {
            GameUtil.Log("EquipmentViewer _equipmentBasic == null");
            return;
        }
        // 장비 타입에 따른 Back설정 (type 1 ~ 7)
        if (_equipmentBasic._mainBasic._usableCharTypeCode != 0)
        {
            // Type code 3 reads _backColorTypes[2]. Code 0 keeps whatever color was set before.
            _spriteBack.color =  _backColorTypes[_equipmentBasic._mainBasic._usableCharTypeCode - 1];
        }

        // Name, Icon 설정

        _labelName.text = _equipmentBasic._mainBasic._name;

        //장비 스텟 표시
        _objectStat.SendMessage("SetEquipmentBasic", _equipmentBasic);

        _objectIcon.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName);

        // The second icon is shown only when IsDuelImg is true. Otherwise it is hidden, so a
        // previous record's second icon does not linger.
        if (_equipmentBasic._mainBasic.IsDuelImg() == true)
        {
            _objectIcon2.SetActive(true);
            _objectIcon2.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName2);
        }
        else
        {
            _objectIcon2.SetActive(false);
        }
        

        _objectIcon.SendMessage("SetBackgroundGrade", _equipmentBasic._mainBasic._basicGrade);

        // Icon, 별 설정
        _spriteStar.spriteName = _iconName + _equipmentBasic._mainBasic._star;
        // The sprite name is the prefix plus the star count, so star 4 gives "icon_star_gold4".
        // MakePixelPerfect then resizes the widget to that sprite.
        _spriteStar.MakePixelPerfect();

        // 강화 단계 설정
        if (_equipmentBasic._subBasic._powerGrade != 0)
        {
            // Shown only for a nonzero enhancement grade, with a plus sign, so 7 becomes "+7".
            _objectLevel.SetActive(true);
            _objectLevel.SendMessage("SetText", string.Format("+{0}", _equipmentBasic._subBasic._powerGrade));
        }
        else
        {
            _objectLevel.SetActive(false);
        }

        // 장비 성급에 따른 선에 대한 값은 Star이 0일 경우 정상 작동이 되지 않아
        // 첫번째 성급 처리 이미지를 추가함.
        if (_equipmentBasic._mainBasic._star <= 0)
        {
            // The star count is clamped into the array. With five line names, star 0 uses index 0,
            // star 3 uses index 2, and star 9 uses index 4, the last.
            _spriteWindowLine.spriteName = _stringWindowLine[0];
        }
        else if (_equipmentBasic._mainBasic._star > _stringWindowLine.Length)
        {
            _spriteWindowLine.spriteName = _stringWindowLine[_stringWindowLine.Length - 1];
        }
        else
        {
            _spriteWindowLine.spriteName = _stringWindowLine[_equipmentBasic._mainBasic._star - 1];
        }

        // 장비 등급에 따른 선에 대한 값
        if (_equipmentBasic._mainBasic._basicGrade <= 0)
        {
            // Same clamping for the grade line: grade 0 or below gives index 0, a grade above the
            // array length gives the last name, otherwise grade minus one.
            _spriteGradeLine.spriteName = _stringGradeLine[0];
        }
        else if (_equipmentBasic._mainBasic._basicGrade > _stringGradeLine.Length)
        {
            _spriteGradeLine.spriteName = _stringGradeLine[_stringGradeLine.Length - 1];
        }
        else
        {
            _spriteGradeLine.spriteName = _stringGradeLine[_equipmentBasic._mainBasic._basicGrade - 1];
        }

        // A grade of 0 or less uses index 0; a grade above the effect array length indexes
        // outside the array.
        SetGradeLineEffect(Mathf.Max(_equipmentBasic._mainBasic._basicGrade - 1, 0));
    }

    // 장비 아이템의 Grade (등급)에 따른 이펙트 이미지 핸들링
    private void SetGradeLineEffect(int _grade)
    {
        // Every cached effect is hidden first, so at most one grade effect is visible after the
        // call. Empty slots are skipped.
        for (int i = 0, _count = _objectGradeLineEffect.Length; i < _count; i++)
        {
            if (null == _objectGradeLineEffect[i])
                continue;

            _objectGradeLineEffect[i].SetActive(false);
        }

        // The prefab is loaded and instantiated only when this grade has no cached object and a
        // non-empty name. An empty name leaves the slot null, and no effect is shown.
        if (null == _objectGradeLineEffect[_grade] && !string.IsNullOrEmpty(_stringGradeLineEffect[_grade]))
        {
            _objectGradeLineEffect[_grade] = Instantiate(Resources.Load("Prefabs/Effect/" + _stringGradeLineEffect[_grade], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

            Transform _transf = _objectGradeLineEffect[_grade].transform;
            // The effect is parented under this viewer and reset to local origin and unit scale,
            // so it sits on the window wherever Instantiate placed it.
            _transf.parent = this.transform;
            _transf.localPosition = Vector3.zero;
            _transf.localScale = Vector3.one;
        }

        if (null != _objectGradeLineEffect[_grade])
        {
            // Activates on every call, covering both a new instance and one hidden by the loop
            // above.
            _objectGradeLineEffect[_grade].SetActive(true);
        }
    }

    // 장비 인벤토리 외 생성되어 있는 풍수지리 코드를 변경해주는 함수
    // 첫번째 코드만 사용하고 있으며, 문양에 사용중
    private void SetEquipmentPasingBasic(RuneParsingCodeGroupBasic _basic)
    {
        // Clearing the field record and the index means a following SetEquipInvenIndex always
        // redraws.
        _invenIndex = 0;
        this._equipmentBasic = null;
        _charInvenBasic = null;

        // 첫번째 코드만 사용하고 있으며, 문양에 사용중
        EquipMainBasic _equipmentBasic = EquipmentInfoData.GetEquipMainBasicByCode(_basic._code1);
        // From here on, _equipmentBasic is the local EquipMainBasic, which hides the field cleared
        // above. The field stays null after this method.
        _objectEquipmentSmallMenu.SetActive(false);


        if (_equipmentBasic._usableCharTypeCode != 0)
        {
            _spriteBack.color = _backColorTypes[_equipmentBasic._usableCharTypeCode - 1];
        }

        _labelName.text = _equipmentBasic._name;

        // Stats are sent through SetEquipmentPasingDummy with the main record only, since no full
        // EquipmentBasic exists here.
        _objectStat.SendMessage("SetEquipmentPasingDummy", _equipmentBasic);

        _objectIcon.SendMessage("ChangeSpriteByPath", _equipmentBasic._imageName);

        if (_equipmentBasic.IsDuelImg() == true)
        {
            _objectIcon2.SetActive(true);
            _objectIcon2.SendMessage("ChangeSpriteByPath", _equipmentBasic._imageName2);
        }
        else
        {
            _objectIcon2.SetActive(false);
        }


        _objectIcon.SendMessage("SetBackgroundGrade", _equipmentBasic._basicGrade);
        _spriteStar.spriteName = _iconName + _equipmentBasic._star;
        _spriteStar.MakePixelPerfect();
        // The level badge is always hidden, as no enhancement data is read here.
        _objectLevel.SetActive(false);

        // Star and grade lines are clamped exactly as in CreateWindow.
        if (_equipmentBasic._star <= 0)
        {
            _spriteWindowLine.spriteName = _stringWindowLine[0];
        }
        else if (_equipmentBasic._star > _stringWindowLine.Length)
        {
            _spriteWindowLine.spriteName = _stringWindowLine[_stringWindowLine.Length - 1];
        }
        else
        {
            _spriteWindowLine.spriteName = _stringWindowLine[_equipmentBasic._star - 1];
        }

        if (_equipmentBasic._basicGrade <= 0)
        {
            _spriteGradeLine.spriteName = _stringGradeLine[0];
        }
        else if (_equipmentBasic._basicGrade > _stringGradeLine.Length)
        {
            _spriteGradeLine.spriteName = _stringGradeLine[_stringGradeLine.Length - 1];
        }
        else
        {
            _spriteGradeLine.spriteName = _stringGradeLine[_equipmentBasic._basicGrade - 1];
        }

        // Same grade index as in CreateWindow.
        SetGradeLineEffect(Mathf.Max(_equipmentBasic._basicGrade - 1, 0));
    }
}
