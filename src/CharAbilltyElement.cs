/*
 * Fills a character summary row with type, stars plus evolution cap, level plus level cap,
 * deck-set party count and cost. SetCharLevel must run first, because SetCharBasic reads the
 * stored level.
 */
using UnityEngine;

public class CharAbilltyElement : MonoBehaviour {
	public UILabel _labelType;
	public UISprite _spriteType;

	public UILabel _labelStar;
	public UILabel _labelLevel;
	public UILabel _labelUnionParty;
	public UILabel _labelCost;
	
	short _charLevel;

	void SetCharLevel( short _level ) {
		_charLevel = _level;
	}
	void SetCharBasic( CharBasic _basic ) {
		// Text id and sprite name are both keyed by type; for example, type 2 gives text 30 and
		// sprite "type2".
		_labelType.text = LocalTextData.GetLocalText( 28 + _basic._type );
		_spriteType.spriteName = "type" + _basic._type.ToString();
		System.Text.StringBuilder _sb = new System.Text.StringBuilder();
		_sb.Append( _basic._star );
		// The cap is appended only when it exceeds the current stars. For example, 4 stars with a
		// max of 6 gives "4 (<text 128> 6)".
		if (_basic._maxEvolution > _basic._star) {
			_sb.Append(" (").Append( LocalTextData.GetLocalText( 128 ) ).Append(" ").Append( _basic._maxEvolution ).Append(")");
		}
		_labelStar.text = _sb.ToString();
		// Clearing the length lets the same builder be reused for the level label.
		_sb.Length = 0;
		_sb.Append( _charLevel ).Append(" (").Append( LocalTextData.GetLocalText( 127 ) ).Append(" ").Append( _basic._growthInfo._maxLevel ).Append(")");
		_labelLevel.text = _sb.ToString();
		_sb.Length = 0;
		_labelUnionParty.text = CharDeckSetData.GetDeckSetPartyCountByCharCode( _basic.GetUniqueCode() ).ToString();
		_labelCost.text = _basic._cost.ToString();
	}

}
