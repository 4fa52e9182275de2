/*
 * Draws one character's slot in the turn-order strip: team frame, portrait, turn marker with its
 * count, and union icon. SetBattleCharData binds the data and must come before SetCoolTime, which
 * reads it. The grid drives the other methods by SendMessage names such as SetTurnChar and
 * SetUnionCheck.
 */
using UnityEngine;

public class GameWidgetCharIcon : MonoBehaviour {

    public GameObject _objectCharIcon;
    public GameObject _objectTurn;
    public GameObject _objectUnionAttackIcon;
    public UISprite _spriteTeam;

    public UILabel _labelTurn;

    public Color _colorCurrentUseSkill;
    public Color _colorNextUseSkill;

    public string _stringOwnerImage;
    public string _stringEnemyImage;

    private BattleCharData _battleCharData;
    private UISprite _spriteCharIcon;

    /// <summary>
    /// Caches the portrait's UISprite on first use so that later calls skip GetComponent.
    /// </summary>
    void GetComponet()
    {
        if (_spriteCharIcon == null)
        {
            _spriteCharIcon = _objectCharIcon.GetComponent<UISprite>();
        }
    }

    void SetBattleCharData(BattleCharData _data)
    {
        GetComponet();

        _battleCharData = _data;

        _objectTurn.SetActive(false);
        _objectUnionAttackIcon.SetActive(false);

        // The frame image depends on whether the character is on the local owner's team, not on
        // its colour.
        if (BattlePlayManager.GetOwnerTeam() == _battleCharData.GetTeam())
        {
            _spriteTeam.spriteName = _stringOwnerImage;
        }
        else
        {
            _spriteTeam.spriteName = _stringEnemyImage;
        }

        string iconName = _battleCharData.GetCharDesignBasic()._uiIconImageName;
        if (_battleCharData.GetTeam() == TeamType.TEAM_BLUE)
        {
            _spriteCharIcon.flip = UIBasicSprite.Flip.Nothing;
            _spriteTeam.flip = UIBasicSprite.Flip.Nothing;

            iconName = _battleCharData.GetCharDesignBasic()._uiIconImageName;
        }
        else
        {
            // Red characters are mirrored and use the alternate icon name, unless that name is the
            // literal "none", in which case the default stays.
            if (_battleCharData.GetCharDesignBasic()._uiIconImageNameR != "none")
            {
                iconName = _battleCharData.GetCharDesignBasic()._uiIconImageNameR;
            }
            _spriteCharIcon.flip = UIBasicSprite.Flip.Horizontally;
            _spriteTeam.flip = UIBasicSprite.Flip.Horizontally;
        }

        SetCoolTime();

        // 이미지 넣기
        _objectCharIcon.SendMessage("ChangeSpriteByPath", iconName);



    }

    void SetTurnChar(bool _turnChar)
    {
        _objectTurn.SetActive(_turnChar);
    }

    void SetTurnCount(int _turn)
    {
        _labelTurn.text = _turn.ToString();
    }

    /// <summary>
    /// Every icon starts in the current-use colour. It switches to the next-use colour only when
    /// the skill is unused this turn and a skill exists, so a null skill keeps the current-use
    /// colour.
    /// </summary>
    void SetCoolTime()
    {
        _objectCharIcon.SendMessage("SetSpriteColor", _colorCurrentUseSkill);
        _spriteTeam.color = _colorCurrentUseSkill;

        if (_battleCharData.IsTurnSkillUse() == false)
        {
            SkillBasic skill = _battleCharData.GetSkill();
            if (skill == null)
            {
                return;
            }

            _objectCharIcon.SendMessage("SetSpriteColor", _colorNextUseSkill);
            _spriteTeam.color = _colorNextUseSkill;
        }
    }

    // 유니온 체크
    void SetUnionCheck(int _currentPhase)
    {
        // Hiding first means a failed check also clears an icon left from an earlier phase. Only
        // the first union entry is shown.
        _objectUnionAttackIcon.SetActive(false);
        if (_battleCharData == null)
        {
            return;
        }

        if (_battleCharData.IsMeUnionSuccess(_currentPhase) == true)
        {
            var unionList = _battleCharData.GetUnionSetList();
            if (unionList.Count > 0)
            {
                // 유니온은 하나
                CharDeckSetBasic charDeckSetBasic = unionList[0];

                _objectUnionAttackIcon.SetActive(true);
                _objectUnionAttackIcon.SendMessage("ChangeSpriteByPath", charDeckSetBasic._imageName);
            }
        }

    }


}
