/*
 * Each time the box is enabled, it sets the title label to localized text and clears the message
 * label.
 */
using UnityEngine;

public class ArenaBackgroundMentBox : MonoBehaviour
{
	public UILabel	_labelTitle;
	public UILabel	_labelMent;
	
	void OnEnable()
	{
		_labelTitle.text = LocalTextData.GetLocalText( 1369 );
		_labelMent.text = string.Empty;
	}
}
