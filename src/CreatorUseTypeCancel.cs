/*
 * On Start, passes this buff's creator and use type to the owner's CreatorUseTypeCancel. Apart
 * from that it adds nothing to the base buff behaviour.
 */
using UnityEngine;

//사용타입별 버프 해제
public class CreatorUseTypeCancel : BuffParent
{
    public CreatorUseTypeCancel(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }


    #region Virtual method
    public override void Start()
    {
        base.Start();
        _owner.CreatorUseTypeCancel(_creator, _basic._useType);
    }

    #endregion
}
