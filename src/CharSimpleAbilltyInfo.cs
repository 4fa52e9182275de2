/*
 * Fills a character stat panel from a BattleCharData: level, main power value with its icon,
 * health, dodge, critical rate, critical damage and damage reduction. SetAbilltyByBattleCharData
 * is the normal path. SetAbilltyByWorldBossBattleCharData hides the level and takes health from
 * WorldBossManager's boss info. Both store the data in _battleCharData, which SetWorldBossHP and
 * SetAbilltyWorldBossDefaultData read afterwards, so one of the two setters must run before either
 * of them.
 */
using UnityEngine;

public class CharSimpleAbilltyInfo : MonoBehaviour
{
    // MagicValute UI
    public UISprite _spriteMagicValueIcon;

    public UILabel _labelCharCurrentLevel;      // 캐릭 현재 레벨
    public UILabel _labelMagicValueTotal;       // 캐릭 공격력 또는 방어, 마법(공격), 지원력
    public UILabel _labelHealthTotal;           // 캐릭 체력
    public UILabel _labelDodgeRateTotal;        // 캐릭 회피율
    public UILabel _labelCriticalRateTotal;     // 캐릭 치명확률
    public UILabel _labelCriticalEffectRateTotal;      // 캐릭 치명뎀
    public UILabel _labelDamageReduceTotal;     // 피해감소
    public string _attackIconName;
    public string _supportIconName;

    // 능력치 정보를 받는 변수
    BattleCharData _battleCharData;

    private void SetAbilltyByBattleCharData(BattleCharData _data)
    {
        _battleCharData = _data;

        _labelCharCurrentLevel.enabled = true;
        // At or above the growth max level the prefix is local text 1410, otherwise 1121. The
        // level number follows directly with no separator.
        if (_battleCharData.GetLevel() >= _battleCharData.GetChar()._growthInfo._maxLevel)
            _labelCharCurrentLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1410), _battleCharData.GetLevel());
        else
            _labelCharCurrentLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _battleCharData.GetLevel());

            string _percentStr = "%";
        CharBasic _charBasic = _battleCharData.GetChar();
        BattleCharStat _stat = _battleCharData.GetTotalStat();
        // Attack, defense and magic types show the damage value truncated to an integer, with the
        // attack icon. Recovery shows the support value as a percent, so 0.255 becomes "25.5%".
        // Any other type leaves the icon and value text from the previous call.
        switch ((CharType)_charBasic._type)
        {
            case CharType.CT_ATTACK:
            case CharType.CT_DEFENSE:
            case CharType.CT_MAGIC:
                _spriteMagicValueIcon.spriteName = _attackIconName;
                _labelMagicValueTotal.text = ((int)_stat.GetDamageValue()).ToString("0"); // bat.status.attackPower
                break;
            case CharType.CT_RECOVERY:
                _spriteMagicValueIcon.spriteName = _supportIconName;
                _labelMagicValueTotal.text = (_stat.GetSupportValue() * 100.0f).ToString("0.##") + _percentStr;
                break;
        }

        _labelHealthTotal.text = ((int)_stat.GetMaxHealth()).ToString("0");                     // char.hp
        // Rates are fractions scaled by 100 and printed with at most two decimals: 0.1234 gives
        // "12.34%" and 0.05 gives "5%".
        _labelDodgeRateTotal.text = (_stat.GetDodgeRate() * 100.0f).ToString("0.##") + _percentStr;                    // bat.status.dodgePercent
        _labelCriticalRateTotal.text = (_stat.GetCriticalRate() * 100.0f).ToString("0.##") + _percentStr;              // bat.status.critical
        _labelCriticalEffectRateTotal.text = (_stat.GetCriticalEffectRate() * 100.0f).ToString("0.##") + _percentStr;  // bat.status.criticalDamagePercent
        _labelDamageReduceTotal.text = (_stat.GetDamageReduce() * 100.0f).ToString("0.##") + _percentStr;              // Reduce Deam
    }

    private void SetAbilltyByWorldBossBattleCharData(BattleCharData _data)
    {
        _battleCharData = _data;

        _labelCharCurrentLevel.enabled = false;

        string _percentStr = "%";
        CharBasic _charBasic = _battleCharData.GetChar();
        BattleCharStat _stat = _battleCharData.GetTotalStat();
        switch ((CharType)_charBasic._type)
        {
            case CharType.CT_ATTACK:
            case CharType.CT_DEFENSE:
            case CharType.CT_MAGIC:
                _spriteMagicValueIcon.spriteName = _attackIconName;
                _labelMagicValueTotal.text = ((int)_stat.GetDamageValue()).ToString("0"); // bat.status.attackPower
                break;
            case CharType.CT_RECOVERY:
                _spriteMagicValueIcon.spriteName = _supportIconName;
                _labelMagicValueTotal.text = (_stat.GetSupportValue() * 100.0f).ToString("0.##") + _percentStr;
                break;
        }
        // Health here comes from the current boss info, not from _stat. The label changes only for
        // the boss types SetWorldBossHP handles.
        SetWorldBossHP(WorldBossManager.BossInfo.MaxHealth);
        _labelDodgeRateTotal.text = (_stat.GetDodgeRate() * 100.0f).ToString("0.##") + _percentStr;                    // bat.status.dodgePercent
        _labelCriticalRateTotal.text = (_stat.GetCriticalRate() * 100.0f).ToString("0.##") + _percentStr;              // bat.status.critical
        _labelCriticalEffectRateTotal.text = (_stat.GetCriticalEffectRate() * 100.0f).ToString("0.##") + _percentStr;  // bat.status.criticalDamagePercent
        _labelDamageReduceTotal.text = (_stat.GetDamageReduce() * 100.0f).ToString("0.##") + _percentStr;              // Reduce Deam
    }

    private void SetAbilltyWorldBossDefaultData()
    {
        // Uses the stored character's own max health, truncated to int, instead of the boss info.
        SetWorldBossHP((int)_battleCharData.GetMaxHealth());
    }

    private void SetWorldBossHP(int _maxHealth)
    {
        // The label is written only when the character has world boss data. An attack boss gets
        // the large-number string of _maxHealth and a defence boss gets local text 2809. Otherwise
        // the old text stays.
        WorldBossBasic _wbBasic = WorldBossData.GetWorldBossBasicByCharCode(_battleCharData.GetChar()._code);
        if (_wbBasic != null)
        {
            switch ((WorldBossType)_wbBasic._bossType)
            {
                case WorldBossType.WBT_ATTACK:
                    _labelHealthTotal.text = GameUtil.GetBigNumberString(_maxHealth);
                    break;

                case WorldBossType.WBT_DEFENCE:
                    _labelHealthTotal.text = LocalTextData.GetLocalText(2809);
                    break;
            }
        }
    }
}
