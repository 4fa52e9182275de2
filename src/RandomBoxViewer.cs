/*
 * Fills a random box info card from a RandomBoxBasic, and can later put a count into its help
 * text.
 */
using UnityEngine;

public class RandomBoxViewer : MonoBehaviour
{
	public GameObject	_objectGoodsTitle					= null;
	public GameObject	_objectGoodsImage					= null;
	public GameObject	_objectGoodsImageExtend				= null;
	
	public UISprite		_spriteBackground					= null;
	
	public UILabel		_labelTitle							= null;
	public UILabel		_labelDocument						= null;
	
	void SetRandomBoxBasic( RandomBoxBasic _basic )
	{
		gameObject.SetActive( true );
		
		// A title image is shown only when a path is set and is not "none"; otherwise the title
		// object is hidden.
		if( false == string.IsNullOrEmpty( _basic._imageTitle ) && _basic._imageTitle != "none" )
		{
			_objectGoodsTitle.SetActive( true );
			_objectGoodsTitle.SendMessage( "ChangeSpriteByPath" , _basic._imageTitle );
			_objectGoodsTitle.SendMessage( "MakePixelPerfect" );
		}
		else
		{
			_objectGoodsTitle.SetActive( false );
		}
		
		_objectGoodsImage.SendMessage( "ChangeSpriteByPath" , _basic._imageObject );
		_objectGoodsImage.SendMessage( "MakePixelPerfect" );
		
		_objectGoodsImageExtend.SendMessage( "ChangeSpriteByPath" , _basic._imageObjectExtend );
		_objectGoodsImageExtend.SendMessage( "MakePixelPerfect" );
		
		_spriteBackground.color						= GameUtil.GetStringByColor( _basic._backgroundColor );
		_labelTitle.text							= _basic._name;
		// Both '$' and '^' in the help text become line breaks.
		_labelDocument.text							= _basic._help.Replace( "$" , "\n" ).Replace( "^" , "\n" );
	}

	void SetExtendRandomBoxHelp( int _count )
	{

		// Works on the text already set by SetRandomBoxBasic: "Get @ boxes" with 3 gives "Get 3
		// boxes"; once replaced, a later call finds no '@'.
		_labelDocument.text							= _labelDocument.text.Replace( "@" , _count.ToString() ).Replace( "$" , "\n" ).Replace( "^" , "\n" ); 
	}
}
