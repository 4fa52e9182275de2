/*
 * Fills an info panel for one inventory soul item. SetSoulItemInfoByInven stores the entry and
 * writes the level, item name and owning character name. It then shows the experience progress as
 * a percentage. The level step and the experience step each send Sort to the panel's own object
 * after changing text.
 */
using UnityEngine;

public class SoulItemInfo : MonoBehaviour {

	public UILabel _labelLevel;
	public UILabel _labelSoulItemType;
	public UILabel _labelCharName;
	public UILabel _labelExp;

	SoulItemInvenBasic _invenBasic;
	void SetSoulItemInfoByInven( SoulItemInvenBasic _itemInvenBasic )
	{
		_invenBasic = _itemInvenBasic;
		SetSoulItemByExtendBasic( new SoulItemExtendsData( _invenBasic.GetBasic() , _invenBasic.GetLevel() ) );
		SetSoulItemExp();
	}

	void SetSoulItemByExtendBasic( SoulItemExtendsData _data )
	{
		SoulItemBasic soulItemBasic = _data.GetBasic();

		if ( soulItemBasic == null )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( "SetSoulItemByBasic  null"));
			return;
		}

		// Experience is hidden here and shown again only by SetSoulItemExp, so a fill without an
		// inventory entry shows no percentage.
		ExpActive( false );

		string levelText = string.Empty;
		// At max level a different local text prefix is used, and the level number follows either
		// way.
		if ( soulItemBasic.IsMaxLevel(_data.GetLevel() )) levelText = LocalTextData.GetLocalText( 1410 );
		else levelText = LocalTextData.GetLocalText( 1121 );

		levelText += _data.GetLevel().ToString();
	
		SetSoulItemLevel( levelText );


		_labelSoulItemType.text = soulItemBasic._name;


		CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode( soulItemBasic._charUniqueCode);
		if ( charBasic == null )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( "SetSoulItemInfoByInven :  용병검색실패 : " + soulItemBasic._charUniqueCode ));
			return;
		}
		
		_labelCharName.text = charBasic._name;
	}


	void SetSoulItemLevel( string _text )
	{
		_labelLevel.text = _text;
		
		gameObject.SendMessage( "Sort" );
	}

	void ExpActive( bool _active )
	{
		if ( _labelExp != null )
		{
			_labelExp.gameObject.SetActive( _active );
		}

	}

	void SetSoulItemExp()
	{
		if ( _labelExp == null ) return;
		if ( _invenBasic == null ) return;


		ExpActive( true );

		// Progress is current experience over the next level's requirement. For example, 40 of 120
		// gives 0.3333, shown as (33.33%). Max level forces 100%.
		float fillAmount = 0; 
		
		if ( _invenBasic.GetBasic().IsMaxLevel( _invenBasic.GetLevel() ) == true ) 
		{
			fillAmount = 1.0f;
		}
		else
		{
			float expert = (float) _invenBasic.GetExpert();
			float nextExpValue = (float) _invenBasic.GetBasic().GetStuffNextExpValue(_invenBasic.GetLevel() );
			fillAmount = expert / nextExpValue ;
		}
		_labelExp.text = string.Format( "({0}%)" , ( fillAmount * 100f ).ToString( "0.##") );

		gameObject.SendMessage( "Sort" );
	}
}
