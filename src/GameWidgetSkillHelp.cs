/*
 * Handles SetSkillUse and HideSkillUse, the message names GameWidgetSkill sends to its use banner.
 * Showing writes the skill name into both title labels and plays the show clip; hiding plays the
 * hide clip. Each first stops whatever clip is running.
 */
using UnityEngine;

public class GameWidgetSkillHelp : MonoBehaviour
{
    public UILabel _labelTitle;
    public UILabel _labelTitleBack;
    public Transform _targetTrans;
    public Animation _animationSkill;

    void HideSkillUse()
    {
        _animationSkill.Stop();
        _animationSkill.Play("skill_widget_hide");
    }

    void SetSkillUse(SkillBasic _skillBasic)
    {
        _labelTitle.text = _skillBasic._name;
        _labelTitleBack.text = _skillBasic._name;

        _animationSkill.Stop();
        _animationSkill.Play("skill_widget_show");
    }

}
