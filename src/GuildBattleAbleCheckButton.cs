/*
 * Guild battle member toggle. It marks members who cannot battle and shows the check only for
 * those who can; by member rank, it enables the button for master and sub-master only.
 */
using UnityEngine;

public class GuildBattleAbleCheckButton : MonoBehaviour
{
    public Collider _collider;
    public GameObject _objectCheckIcon;
    public GameObject _objectUnAbleIcon;
    public GameObject _objectDisable;

    private bool _isBattleAble = false;

    private void SetBattleAbleUser(bool _isAble)
    {
        _isBattleAble = _isAble;
        _collider.enabled = _isBattleAble;
        _objectUnAbleIcon.SetActive(!_isBattleAble);
    }

    private void SetSelectState(bool _isSelect)
    {
        if (_isBattleAble)
        {
            _objectCheckIcon.SetActive(_isSelect);
        }
        else
        {
            _objectCheckIcon.SetActive(false);
        }
    }

    private void SetButtonEnableByMemberType(GuildMemberPosition _position)
    {
        bool isEnable = false;

        switch (_position)
        {
            case GuildMemberPosition.GMP_MASTER:
            case GuildMemberPosition.GMP_SUB_MASTER:
                isEnable = true;
                break;
        }

        // Both this and SetBattleAbleUser set _collider.enabled, so whichever runs later decides
        // whether the button can be clicked.
        _collider.enabled = isEnable;
        _objectDisable.SetActive(!isEnable);
    }
}
