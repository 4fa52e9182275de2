/*
 * Describes the tooltip for one buff: its code plus text codes for the name, skill type, target,
 * apply time, turn, exception and help. Init attaches the BuffBasic with the same code and turns
 * the codes into display text through SkillInfoData.
 */
using UnityEngine ;
using System ;
using System.Collections.Generic ;
using System.Xml.Serialization ;



//=============================================================================
// 버프 툴팁 데이터
//=============================================================================
[ Serializable ]
public class SkillTooltipDataBasic
{
	public int				_code ;
	[NonSerialized]
	public string			_name ;
	public int				_nameCode ;
	[NonSerialized]
	public string			_skillTypeText ;
	public int				_skillTypeTextCode ;
	[NonSerialized]
	public string			_targetText ;
	public int				_targetTextCode ;
	[NonSerialized]
	public string			_applyTimeText ;
	public int				_applyTimeTextCode ;
	[NonSerialized]
	public string			_turnText ;
	public int				_turnTextCode ;
	[NonSerialized]
	public string			_exceptionText ;
	public int				_exceptionTextCode ;
	[NonSerialized]
	public string			_helpText ;
	public int				_helpCode ;
	[NonSerialized]
	public BuffBasic		_buffBasic ;

	
	//=========================================================
	// < 초기화 >
	//=========================================================
	public void Init()
	{
		// Each part is looked up only while its result is missing, so repeated Init calls do no
		// further lookups once both are filled.
		if( _buffBasic == null )
			_buffBasic = BuffInfoData.GetBuffBasicByCode( _code ) ;

		// _name marks the whole text block: while it is empty, all the texts are looked up again
		// together.
		if( string.IsNullOrEmpty( _name ) == true )
		{
			_name					= SkillInfoData.GetLocalText( _nameCode ) ;
			_skillTypeText			= SkillInfoData.GetLocalText( _skillTypeTextCode ) ;
			_targetText				= SkillInfoData.GetLocalText( _targetTextCode ) ;
			_applyTimeText			= SkillInfoData.GetLocalText( _applyTimeTextCode ) ;
			_turnText				= SkillInfoData.GetLocalText( _turnTextCode ) ;
			// An exception code of 0 means no exception text, so it becomes string.Empty without a
			// lookup.
			if( _exceptionTextCode != 0 )
				_exceptionText		= SkillInfoData.GetLocalText( _exceptionTextCode ) ;
			else
				_exceptionText		= string.Empty ;

			_helpText				= SkillInfoData.GetLocalText( _helpCode ) ;
		}
	}
}

[ Serializable ]
public class SkillTooltipDataBasicList
{
	[ XmlElement( Type = typeof( SkillTooltipDataBasic ) ) ]
	public List< SkillTooltipDataBasic >			_itemList ;
}
