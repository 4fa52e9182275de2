/*
 * Keeps two buff codes while the buff lasts. When the owner dies and the creator is still alive,
 * it creates those buffs on the creator.
 */
using UnityEngine;

public class DiedBuff : BuffParent
{
	private int _buffCode1 = 0;
	private int _buffCode2 = 0;

	#region Constructor
	public DiedBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		base.Start();
		if( _basic._turn == 0 )
		{	// 즉발인경우 -> 무시
			return;
		}

		// Both codes stay 0 for an instant buff, since it returns above.
		_buffCode1 = _basic._addBuffCode1;
		_buffCode2 = _basic._addBuffCode2;
	}

	// 죽었을 경우
	public override void Died()
	{
		base.Died();

		// Code 1 is created without a zero check, while code 2 is created only when it is nonzero.
		// Both target the creator, not the dead owner.
		if( _creator.IsDie() == false )
		{	// 창조자가 살아있을 경우
			BattlePlayLibrary.CreateBuffProcess( _creator, _creator, BuffInfoData.GetBuffBasicByCode( _buffCode1 ), null, 0f, false, false, true, false );
			if( _buffCode2 != 0 )
			{	// 2번버프 코드가 0이 아닐경우
				BattlePlayLibrary.CreateBuffProcess( _creator, _creator, BuffInfoData.GetBuffBasicByCode( _buffCode2 ), null, 0f, false, false, true, false );
			}
		}
	}
}
