/*
 * Plain serializable struct grouping two string fields with two integer codes.
 */
using System;

[Serializable]
public struct PrologBattleData
{
	public string _animName;

	public int _textCode;

	public int _nameCode;

	public string _iconName;
}
