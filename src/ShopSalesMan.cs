/*
 * Shows the salesman's line and widens its speech box to the text width plus _distance.
 */
using UnityEngine;

public class ShopSalesMan : MonoBehaviour
{
	public UILabel _labelSalesManMent;
	public UISprite _spriteMentBox;
	
	public int _distance;
	
	public void SetText( string _text ){
		_labelSalesManMent.text = _text;
		_labelSalesManMent.AssumeNaturalSize();
		_spriteMentBox.width = _labelSalesManMent.width + _distance;
	}
}
