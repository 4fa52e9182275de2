/*
 * Switches among three skill panels for the acting character: a skill-use banner, a skill-pass
 * notice and a cool-time notice. Each Create or Set method turns the other two off before showing
 * its own. DestroySkillUse asks the use banner to hide through its HideSkillUse message rather
 * than turning it off.
 */
using UnityEngine;

public class GameWidgetSkill : MonoBehaviour
{
    public GameObject _objectSkillUse;
    public GameObject _objectSkillPass;
    public GameObject _objectSkillCoolTime;
    public string _coolTimeSound = "coolTimeSound";

    void CreateSkillUse(SkillBasic _skillBasic)
    {
        _objectSkillPass.SetActive(false);
        _objectSkillCoolTime.SetActive(false);
        _objectSkillUse.SetActive(true);
        _objectSkillUse.SendMessage("SetSkillUse", _skillBasic);
    }

    void SetSkillCoolTime(BattleCharData _ownerData)
    {
        _objectSkillUse.SetActive(false);
        _objectSkillPass.SetActive(false);
        _objectSkillCoolTime.SetActive(true);

        SkillBasic _basic = _ownerData.GetSkill();
        // Without a skill, the cool-time panel stays shown with no text update and no sound.
        if(_basic == null)
        {
            return;
        }

        // Shows the remaining turns by replacing "@" in local text 435 with the skill's cool-time
        // count minus the character's current count; 3 − 1 gives "2".
        _objectSkillCoolTime.SendMessage("SetText", LocalTextData.GetLocalText(435).Replace("@", (_basic._coolTimeCount - _ownerData.GetCoolTimeCount()).ToString()));

        GameUtil.PlayAudio(SoundType.ST_EFFECT, _coolTimeSound);
    }

    void DestroySkillUse()
    {
        // HideSkillUse is only sent while the use banner is active.
        if(_objectSkillUse.activeSelf)
        {
            _objectSkillUse.SendMessage("HideSkillUse");
        }

        _objectSkillCoolTime.SetActive(false);
    }

    void CreateSkillPass(BattleCharData _ownerData)
    {
        _objectSkillUse.SetActive(false);
        _objectSkillCoolTime.SetActive(false);
        _objectSkillPass.SetActive(true);
        // Buff subtype 12 picks local text 2031; every other case gets 2338.
        if(_ownerData.IsBuffSubType(12))
        {
            _objectSkillPass.SendMessage("SetText", LocalTextData.GetLocalText(2031));
        }
        else
        {
            _objectSkillPass.SendMessage("SetText", LocalTextData.GetLocalText(2338));
        }
    }

    void DestroySkillPass()
    {
        _objectSkillPass.SetActive(false);
    }
}
