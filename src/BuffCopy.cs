/*
 * On start, has the owner fill a temporary list of buff definitions. It then creates each listed
 * buff on the creator, with the creator as both source and target and this buff's damage value.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffCopy : BuffParent
{
	#region Constructor
	public BuffCopy( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		base.Start();

		List<BuffBasic> tempBuffList = new List<BuffBasic>();
		if( _basic._subType == (int)BuffSubType.BST_COPY_ONLY_BUFF )
		{	// 버프만 복사인 경우
			// The copy-only subtype fills the list through BuffCancel with group code 1000. All
			// other subtypes use BuffCopy with the attack turn type.
			_owner.BuffCancel( (int)BuffSubType.BST_COPY_ONLY_BUFF, 1000, tempBuffList, _basic._copyActionType );
		}
		else
		{
			_owner.BuffCopy( (int)BuffTurnType.BTT_ATTACK1, tempBuffList, _basic._copyActionType );
		}

		for( int i = 0; i < tempBuffList.Count; ++i )
		{	// 버프수 만큼 반복
			// 버프 생성 처리
			BattlePlayLibrary.CreateBuffProcess( _creator, _creator, tempBuffList[i], null, _damageValue, false, false, true, true );
		}
	}
}
