/*
 * Plays the smelting result animation. It fills the icon, grade, name, stars and main option from
 * the equipment before the attempt. A coroutine then waits, plays the success sound, shows the
 * result's first sub option and sends OnCompleteEffect to the event trigger. _isEvent stays set
 * for the coroutine's whole run, and OnClose ignores calls while it is set. A close that is not
 * blocked sends OnCloseResultEffect to the trigger and hides the result, the animation and this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentOptionSmeltingEffect : MonoBehaviour 
{
    public GameObject _objectAnimParent;
    public UISprite _spriteRuneIcon;
    public UISprite _spriteRuneIcon2;
    public GameObject _objectRuneGradeMainIcon;
    public GameObject _objectGrade;
    public UILabel _labelRuneGrade;
    public UILabel _labelRuneName;
    public UISprite _spriteStar;
    public GameObject _objectMainOption;
    public GameObject _objectResult;


    public float _firstDelay = 0.2f;
    public float _secondDelay = 0.3f;
    public float _thirdDelay = 0.5f;
    public float _successFirstDelay;
    public float _successSecondDelay;
    public float _successThirdDelay;
    public float _successFourthDelay;

    public string[] _iconName = new string[10];
    public string[] _spritePathGradeAtlas;
    public string[] _spritePathGradeName;
    string _starIconName = "icon_star_gold";

    GameObject _eventTrigger;

    bool _isEvent;


    /// <summary>
    /// Waits one frame, then clears the event flag so that the close is not blocked, and closes.
    /// </summary>
    IEnumerator AfterApplicationPause()
    {
        yield return null;

        _isEvent = false;
        OnClose();
    }

    void SetEventTrigger(GameObject _object)
    {
        _eventTrigger = _object;
    }

    public void OnClose()
    {
        if(_isEvent)
        {
            return;
        }

        if(_eventTrigger != null)
        {
            _eventTrigger.SendMessage("OnCloseResultEffect");
        }

        _objectResult.SetActive(false);
        _objectAnimParent.SetActive(false);
        this.gameObject.SetActive(false);
    }

    void SetSmeltingRuneEffect(EquipSmeltingResultData _data)
    {
        _objectGrade.SetActive(true);
        // Example: a power grade of 3 shows +3.
        _labelRuneGrade.text = string.Format("+{0}", _data.GetBeforeBasic()._subBasic._powerGrade.ToString());
        _objectRuneGradeMainIcon.SetActive(true);
        _objectRuneGradeMainIcon.SendMessage("SetIconGrade", _data.GetBeforeBasic()._mainBasic._basicGrade);
        ChangeSpriteByPath(_spriteRuneIcon, _data.GetBeforeBasic()._mainBasic._imageName);
        ChangeSpriteByPath(_spriteRuneIcon2, _data.GetBeforeBasic()._mainBasic._imageName2);
        _labelRuneName.text = _data.GetBeforeBasic()._mainBasic._name;
        // The sprite name is the gold star prefix plus the star count; for example, a star of 5
        // gives icon_star_gold5.
        _spriteStar.spriteName = _starIconName + _data.GetBeforeBasic()._mainBasic._star;
        _spriteStar.MakePixelPerfect();

        // Sent to this GameObject, so another component on the same object handles the background.
        this.gameObject.SendMessage("SetBackgroundGrade", _data.GetBeforeBasic()._mainBasic._basicGrade);
        _objectMainOption.SetActive(true);
        _objectMainOption.SendMessage("SetSmeltingEffectResultMainValueByBefore", _data);

        StartCoroutine("StartSuccessProcess", _data);
    }

    IEnumerator StartSuccessProcess(EquipSmeltingResultData _data)
    {
        _isEvent = true;

        _objectAnimParent.SetActive(true);
        yield return new WaitForSeconds(_successFirstDelay);

        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeOptionSmeltSuccess);

        // Only the new equipment main basic's first sub option is shown. Without an after
        // equipment, the result line stays as it was.
        EquipmentBasic resultEquipBasic = _data.GetAfterResultBasic();
        if(resultEquipBasic != null)
        {
            SetSubOption(resultEquipBasic._mainBasic._subOption1Type, resultEquipBasic._mainBasic._subOption1Value);
        }

        yield return new WaitForSeconds(_successSecondDelay);

        // The trigger is used here without a check, so SetEventTrigger must have run before this
        // point.
        _eventTrigger.SendMessage("OnCompleteEffect");

        _isEvent = false;
    }

    void SetSubOption(int _type, float _value)
    {
        _objectResult.SetActive(true);
        _objectResult.SendMessage("SetText", string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_type), 
                                                                        EquipmentInfoData.GetEquipOptinValueText(_type, _value, true)));
    }

    void ChangeAtlasByName(UISprite _sprite, string _name)
    {
        // Skips the reassignment when an atlas with that name is already set.
        if(_sprite.atlas != null && _sprite.atlas.name == _name)
        {
            return;
        }
        _sprite.atlas = nguiSpriteManager.GetAtlas(_name);
    }

    void ChangeSpriteByName(UISprite _sprite, string _name)
    {
        if(_sprite.spriteName == _name)
        {
            return;
        }
        _sprite.spriteName = _name;
    }

    void ChangeSpriteByPath(UISprite _sprite, string _path)
    {
        // An empty path or none hides the sprite instead of changing it.
        if(string.IsNullOrEmpty(_path) || _path == "none")
        {
            _sprite.gameObject.SetActive(false);
            return;
        }
        _sprite.gameObject.SetActive(true);

        // Paths take the form atlas*sprite; for example, UIAtlas*icon_a sets atlas UIAtlas and
        // sprite icon_a. With no star, the error is logged and the sprite stays shown with its old
        // look.
        string[] splitPath      = _path.Split('*');
        if(splitPath.Length < 2)
        {
            GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _path);
        }
        else
        {
            ChangeAtlasByName(_sprite, splitPath[0]);
            ChangeSpriteByName(_sprite, splitPath[1]);
        }
    }
}
