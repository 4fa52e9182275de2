/*
 * Computes a character's value from its battle value, a level multiplier and an optional skill
 * multiplier, reading _charLevelValue from a cached CharValueBasic.
 */
using UnityEngine;

public class CharValueBasic
{
    public float _charLevelValue;
}

public static class CharValueData
{
    static CharValueBasic _charValueBasic;

    public static void ReGameInit()
    {
        _charValueBasic = null;
    }

    static void LoadXML()
    {
        if (_charValueBasic == null)
        {
            _charValueBasic = XmlManager.LoadXML("CharValueBasic", typeof(CharValueBasic)) as CharValueBasic;
        }
    }

    public static float GetCharLevelValue()
    {
        LoadXML();

        return _charValueBasic._charLevelValue;
    }

    public static int GetCharacterValue(CharBasic _charBasic, short _level, int _skillLevel)
    {
        LoadXML();

        // value = battle × (1 + levelMultiply × _charLevelValue); for example, battle 100,
        // multiplier 2 and level value 0.5 give 100 + 100 × 1 = 200.
        float charValue = _charBasic._battleValue + _charBasic._battleValue * (CharBalanceData.GetLevelMultiply(_level) * _charValueBasic._charLevelValue);
        
        SkillBasic skillBasic = SkillInfoData.GetSkillBasicByCode(_charBasic.GetSkillCode(_skillLevel));
        if (skillBasic != null)
        {
            // If no skill matches, the level-scaled value is used unchanged.
            charValue *= skillBasic._battleValueMultiply;
        }

        // The cast truncates toward zero, so 199.9 becomes 199.
        return (int)charValue;
    }
}
