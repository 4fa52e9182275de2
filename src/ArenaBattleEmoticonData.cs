/*
 * Pairs an emoticon index with a team type, both set by the constructor.
 */
using UnityEngine;

public struct ArenaBattleEmoticonData
{
	public int		_emoticonIndex;
	public TeamType	_teamType;

	public ArenaBattleEmoticonData(int _index, TeamType _type)
	{
		_emoticonIndex = _index;
		_teamType = _type;
	}
}
