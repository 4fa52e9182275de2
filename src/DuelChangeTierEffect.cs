/*
 * Plays the tier-change effect after a duel. Given the previous tier index, it compares that tier
 * with the current one from the manager, fills the icon strip, writes the localized text with the
 * new tier name, plays a sound and the up or down animation, and starts a timer. Process counts
 * real time into _delaySec until it passes _animationPlaySec. AutoCloseProcess then waits
 * _autoCloseSec more and calls OnClick. OnClick acts only after the animation time has passed: it
 * either advances the result step on the object given to SetEventTrigger or hides this object.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class DuelChangeTierEffect : MonoBehaviour
{
    public Animation _animation = null;

    public UILabel _labelText1 = null;
    public UILabel _labelText2 = null;
    public UILabel _labelText3 = null;

    /// <summary>
    /// Slot 0 shows the new tier and slot 1 the old one; any further slots show neighbouring tiers.
    /// </summary>
    public UISprite[] _spriteList = null;

    /// <summary>
    /// Fallback sprite name, used when a tier icon path is empty or has no atlas part.
    /// </summary>
    public string _iconName = "None";

    public string _tierUp = "DuelTierUp_anim";
    public string _tierDown = "DuelTierDown_anim";

    public int _tierUpLocalCode = 1671;
    public int _tierDownLocalCode = 1672;

    public float _animationPlaySec = 5.0f;
    public float _autoCloseSec = 5.0f;
    /// <summary>
    /// Real seconds since the effect started; reset by each tier-effect call and read by OnClick to
    /// ignore early clicks.
    /// </summary>
    float _delaySec = 0.0f;

    /// <summary>
    /// Object told to move to the next result step when the effect closes; when it is null, OnClick
    /// just hides this object.
    /// </summary>
    GameObject _objectEventTrigger = null;

    StringBuilder _sb = new StringBuilder();

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    /// <summary>
    /// Regular duel version. If either the old or the new tier is missing, the effect hides itself
    /// and returns before any sound, animation or timer starts.
    /// </summary>
    void SetTierEffect(int _prevTierIndex)
    {
        _delaySec = 0.0f;

        string _animationName = string.Empty;
        string _sound = string.Empty;

        int _localCode = 0;

        //Get basic
        DuelBattleTierBasic _prevTierBasic = DuelModeData.GetTierBasicByIndex(_prevTierIndex);
        DuelBattleTierBasic _nextTierBasic = DuelModeManager.GetCurrentDuelTierBasic();

        if (_prevTierBasic == null || _nextTierBasic == null)
        {
            gameObject.SetActive(false);
            return;
        }


        // The icons count upward from three tiers below the new tier, one step a slot. Slots 0 and 1
        // are kept for the new and old tiers but still take their steps, so slot 2 shows new index
        // minus 1, slot 3 the new index, and so on, as ArenaChangeTierEffect does.
        int _index = _nextTierBasic._index - 3;

        GameUtil.Log(_nextTierBasic._index + " " + _prevTierBasic._index);

        // A new index smaller than the previous one takes the tier-up animation, sound and text;
        // equal indices take the tier-down branch.
        if (_nextTierBasic._index < _prevTierBasic._index)
        {
            // Worked example: with new index 5, _index starts at 2 and also steps on slots 0 and
            // 1, so slot 2 reads tier 4 and slot 3 reads tier 5. An index with no tier leaves the
            // path empty, which falls back to _iconName.
            for (int i = 0, size = _spriteList.Length; i < size; ++i)
            {
                if (i == 0)
                {
                    SetTierIconByPath(i, _nextTierBasic._tierIconPath);
                }
                else if (i == 1)
                {
                    SetTierIconByPath(i, _prevTierBasic._tierIconPath);
                }
                else
                {
                    string _icon = string.Empty;

                    DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasicByIndex(_index);
                    if(_tierBasic != null)
                    {
                        _icon = _tierBasic._tierIconPath;
                    }
                    SetTierIconByPath(i, _icon);
                }
                ++_index;
            }

            _animationName = _tierUp;
            _sound = SoundExtendData.Data._duelGradeUp;
            _localCode = _tierUpLocalCode;

            // Only _labelText2 is written on the way up and only _labelText3 on the way down; the
            // other label keeps its earlier text.
            _labelText2.text = LocalTextData.GetLocalText(2339);
        }
        else
        {
            // This branch walks the slots from the last one down while _index still rises. With
            // six slots and new index 5, slot 5 reads tier 2, slot 4 tier 3, slot 3 tier 4 and
            // slot 2 tier 5.
            for (int i = _spriteList.Length - 1, _min = 0; i >= _min; --i)
            {
                if (i == 0)
                {
                    SetTierIconByPath(i, _nextTierBasic._tierIconPath);
                }
                else if (i == 1)
                {
                    SetTierIconByPath(i, _prevTierBasic._tierIconPath);
                }
                else
                {
                    string _icon = string.Empty;

                    DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasicByIndex(_index);
                    if (_tierBasic != null)
                    {
                        _icon = _tierBasic._tierIconPath;
                    }
                    SetTierIconByPath(i, _icon);
                }
                ++_index;
            }

            _animationName = _tierDown;
            _sound = SoundExtendData.Data._duelGradeDown;
            _localCode = _tierDownLocalCode;

            _labelText3.text = LocalTextData.GetLocalText(2340);
        }

        //UI Update
        _sb.Length = 0;
        _sb.Append(LocalTextData.GetLocalText(_localCode));
        //@로 되어있는 텍스트를 등급으로 치환
        _sb.Replace("@", _nextTierBasic._tierName);
        _labelText1.text = _sb.ToString();

        SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, _sound);

        _animation.Play(_animationName);

        //Start the process
        StartCoroutine("Process");
    }

    /// <summary>
    /// NewStar counterpart of SetTierEffect, with the same slot layout, animations, sounds and text
    /// codes, but tier data from NewStarDuelData and NewStarDuelManager.
    /// </summary>
    void SetNewStarDuelTierEffect(int _prevTierIndex)
    {
        _delaySec = 0.0f;

        string _animationName = string.Empty;
        string _sound = string.Empty;

        int _localCode = 0;

        //Get basic
        NewStarDuelTierBasic _prevTierBasic = NewStarDuelData.GetTierBasicByIndex(_prevTierIndex);
        NewStarDuelTierBasic _nextTierBasic = NewStarDuelManager.GetCurrentDuelTierBasic();

        if (_prevTierBasic == null || _nextTierBasic == null)
        {
            gameObject.SetActive(false);
            return;
        }


        int _index = _nextTierBasic._index - 3;

        GameUtil.Log(_nextTierBasic._index + " " + _prevTierBasic._index);

        if (_nextTierBasic._index < _prevTierBasic._index)
        {
            for (int i = 0, size = _spriteList.Length; i < size; ++i)
            {
                if (i == 0)
                {
                    SetTierIconByPath(i, _nextTierBasic._tierIconPath);
                }
                else if (i == 1)
                {
                    SetTierIconByPath(i, _prevTierBasic._tierIconPath);
                }
                else
                {
                    string _icon = string.Empty;

                    NewStarDuelTierBasic _tierBasic = NewStarDuelData.GetTierBasicByIndex(_index);
                    if (_tierBasic != null)
                    {
                        _icon = _tierBasic._tierIconPath;
                    }
                    SetTierIconByPath(i, _icon);
                }
                ++_index;
            }

            _animationName = _tierUp;
            _sound = SoundExtendData.Data._duelGradeUp;
            _localCode = _tierUpLocalCode;

            _labelText2.text = LocalTextData.GetLocalText(2339);
        }
        else
        {
            for (int i = _spriteList.Length - 1, _min = 0; i >= _min; --i)
            {
                if (i == 0)
                {
                    SetTierIconByPath(i, _nextTierBasic._tierIconPath);
                }
                else if (i == 1)
                {
                    SetTierIconByPath(i, _prevTierBasic._tierIconPath);
                }
                else
                {
                    string _icon = string.Empty;

                    NewStarDuelTierBasic _tierBasic = NewStarDuelData.GetTierBasicByIndex(_index);
                    if (_tierBasic != null)
                    {
                        _icon = _tierBasic._tierIconPath;
                    }
                    SetTierIconByPath(i, _icon);
                }
                ++_index;
            }

            _animationName = _tierDown;
            _sound = SoundExtendData.Data._duelGradeDown;
            _localCode = _tierDownLocalCode;

            _labelText3.text = LocalTextData.GetLocalText(2340);
        }

        //UI Update
        _sb.Length = 0;
        _sb.Append(LocalTextData.GetLocalText(_localCode));
        //@로 되어있는 텍스트를 등급으로 치환
        _sb.Replace("@", _nextTierBasic._tierName);
        _labelText1.text = _sb.ToString();

        SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, _sound);

        _animation.Play(_animationName);

        //Start the process
        StartCoroutine("Process");
    }

    /// <summary>
    /// Time.realtimeSinceStartup ignores Time.timeScale, so this count advances even while the game
    /// is paused. The WaitForSeconds in AutoCloseProcess, by contrast, depends on the time scale.
    /// </summary>
    IEnumerator Process()
    {
        float _realTime = Time.realtimeSinceStartup;

        while(true)
        {
            _delaySec += Time.realtimeSinceStartup - _realTime;
            _realTime = Time.realtimeSinceStartup;

            if(_delaySec > _animationPlaySec)
            {
                break;
            }

            yield return null;
        }

        StartCoroutine("AutoCloseProcess");
    }

    /// <summary>
    /// Paths take the form "atlas*sprite". With two or more parts, the atlas is switched and the
    /// second part becomes the sprite name; any extra parts are ignored. A null, empty or
    /// single-part value keeps the slot's current atlas and shows _iconName.
    /// </summary>
    void SetTierIconByPath(int _array, string _name)
    {
        if (string.IsNullOrEmpty(_name) == false && _name != string.Empty)
        {
            string[] _assetPath = _name.Split('*');

            //Check new character design UI_icon pathname
            if (_assetPath.Length >= 2)
            {
                _spriteList[_array].atlas = nguiSpriteManager.GetAtlas(_assetPath[0]);
                _spriteList[_array].spriteName = _assetPath[1];
                return;
            }
        }

        _spriteList[_array].spriteName = _iconName;
    }

    /// <summary>
    /// Also called by AutoCloseProcess. Until _delaySec passes _animationPlaySec, a call does
    /// nothing, so clicks made during the animation are ignored.
    /// </summary>
    public void OnClick()
    {
        if(_delaySec > _animationPlaySec)
        {
            if(_objectEventTrigger != null)
            {
                _objectEventTrigger.SendMessage("SetGameResultStep", GameResultStepManagerState.GRSM_TIER_CHANGE_E);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Started only after Process ends, so the automatic close comes no sooner than the animation
    /// time plus _autoCloseSec.
    /// </summary>
    IEnumerator AutoCloseProcess()
    {
        yield return new WaitForSeconds(_autoCloseSec);
        OnClick();
    }
}
