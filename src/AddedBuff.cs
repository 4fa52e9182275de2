/*
 * Lets a lasting buff hand out one or two more buff codes through the owner: Start registers the
 * codes in one of four owner lists, chosen by subtype, and End removes them from the same list.
 * Instant buffs (turn 0) skip both steps, because base.Start has already run their single Update.
 * Both methods read the codes from the two fields, so End removes whatever the fields hold at that
 * point.
 */
using UnityEngine;

public class AddedBuff : BuffParent
{
	/// <summary>
	/// Copied from the buff data only when the buff lasts, so for an instant buff both codes stay
	/// 0.
	/// </summary>
	private int _buffCode1 = 0;
	private int _buffCode2 = 0;

    #region Constructor
    public AddedBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
    #endregion

    // 시작
    public override void Start()
	{
		base.Start();
		// End returns early on this same test, so an instant buff never adds to or removes from an
		// owner list.
		if( _basic._turn == 0 )
		{	// 즉발인경우 -> 무시
			return;
		}

		_buffCode1 = _basic._addBuffCode1;
		_buffCode2 = _basic._addBuffCode2;
		if( _basic._subType == (int)BuffSubType.BST_ADDED_ATTACK )
		{	// 버프 추가
			// Every subtype passes turn type BTT_ATTACK1 and 0 as the third argument, and End
			// passes the same values. Code 1 is added with no zero check, while code 2 is added
			// only when it is nonzero.
			_owner.AddAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0, _basic._useType );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.AddAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0, _basic._useType );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_BEFORE_WOUNDED )
		{	// 버프 추가
			_owner.AddBeforeWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.AddBeforeWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0 );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_BEFORE_ATTACK )
		{	// 버프 추가
			_owner.AddBeforeAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0, _basic._useType );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.AddBeforeAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0, _basic._useType );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_WOUNDED )
		{	// 버프 추가
			// The last argument is 1 only if SetRemoveAlready(true) was called before Start, and 0
			// otherwise. This subtype is the only one that passes the flag.
			_owner.AddAfterWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0, _isRemoveAlready == false ? 0 : 1 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.AddAfterWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0, _isRemoveAlready == false ? 0 : 1 );
			}
		}
	}

	// 죽었을 경우
	public override void Died()
	{
		base.Died();
		// After this reset, a later End passes 0 as code 1 and skips code 2.
		_buffCode1 = 0;
		_buffCode2 = 0;
	}

	// 종료
	public override void End( bool _effectClear, bool _boneAnimPause, bool _removeAll, bool _cancelBuff )
	{
		if( _basic._turn == 0 )
		{	// 즉발인경우 -> 무시
			return;
		}

		if( _basic._subType == (int)BuffSubType.BST_ADDED_ATTACK )
		{	// 버프 삭제
			_owner.RemoveAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.RemoveAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0 );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_BEFORE_WOUNDED )
		{	// 버프 삭제
			_owner.RemoveBeforeWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.RemoveBeforeWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0 );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_BEFORE_ATTACK )
		{	// 버프 삭제
			_owner.RemoveBeforeAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.RemoveBeforeAttackCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0 );
			}
		}
		else if( _basic._subType == (int)BuffSubType.BST_ADDED_WOUNDED )
		{	// 버프 삭제
			_owner.RemoveAfterWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode1, 0 );
			if( _buffCode2 != 0 )
			{	// 0이 아닌 경우
				_owner.RemoveAfterWoundedCreateBuffList( (int)BuffTurnType.BTT_ATTACK1, _buffCode2, 0 );
			}
		}

		// The base End runs after the list removal and still does nothing for a buff whose turn
		// count is zero or negative.
		base.End( _effectClear, _boneAnimPause, _removeAll, _cancelBuff );
	}
}
