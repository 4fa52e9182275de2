/*
 * Shows a character's awakening preview. From the given character it looks up the grow-complete
 * and awaken-complete versions; when both exist it shows the awaken icon and the current and next
 * star sprites, and otherwise it shows a localized completion message. SetViewerType clears the
 * inventory entry, so SetInvenBasic must come after it and before SetCharIcon for the awaken
 * markers to appear.
 */
using UnityEngine;

public class CharAilltyAwakenInfo : MonoBehaviour 
{
	public GameObject		_objectIconContain;
	public GameObject		_objectButton;

	public GameObject		_objectIssueIcon;
	public GameObject		_objectIssueIconTab;

	public GameObject		_objectIconAwaken;

	public UISprite			_spriteCurrentStar;
	public UISprite			_spriteNextStar;

	public GameObject		_objectComplete;


	private int				_charViewerType;
	private CharInvenBasic 	_charInvenBasic;
	private CharBasic		_currentCharBasic;
	private CharBasic		_awakenCharBasic;

	private string			_iconStarGold = "icon_star_gold";
	private string			_iconStarViolet = "icon_star_violet";

	/// <summary>
	/// Resetting the inventory entry here means a SetInvenBasic made before this call is lost.
	/// </summary>
	void SetViewerType(int _type)
	{
		_charInvenBasic = null;
		_charViewerType = _type;
	}
	void SetInvenBasic(CharInvenBasic _invenBasic)
	{
		_charInvenBasic = _invenBasic;
	}
	void SetCharIcon(CharBasic _basic)
	{
		_currentCharBasic = null;
		_awakenCharBasic = null;

		_objectIssueIcon.SetActive(false);
		_objectIssueIconTab.SetActive(false);

		_objectComplete.SetActive(false);

		_objectIconContain.SetActive(false);

		// Both versions are looked up from the same base character, and the preview needs both to
		// be found.
		_currentCharBasic = CharInfoData.GetFindGrowBasic( _basic, (int)GrowType.GT_GROW_COMPLETE );
		_awakenCharBasic = CharInfoData.GetFindGrowBasic( _basic, (int)GrowType.GT_AWAKEN_COMPLETE );

		if (_awakenCharBasic != null && _currentCharBasic != null)
		{
            _objectIconContain.SetActive(true);
			_objectIconAwaken.SendMessage("SetCharIconItem", _awakenCharBasic);

			// The button starts hidden, and only the inventory-select viewer shows it again.
			_objectButton.SetActive(false);

			switch ((CharViewerType)_charViewerType)
			{
			case CharViewerType.CVT_INVEN_SELECT:
				{
					_objectButton.SetActive(true);

					// The markers need an inventory entry set after the viewer type, and that
					// entry must report that it can awaken.
					if (_charInvenBasic != null)
					{
						if (_charInvenBasic.IsAbleAwake())
						{
							_objectIssueIcon.SetActive(true);
							_objectIssueIconTab.SetActive(true);
						}
					}
				}
				break;
			case CharViewerType.CVT_NORMAL:
				{
					
				}
				break;
			case CharViewerType.CVT_NEW:
				{
					
				}
				break;
			case CharViewerType.CVT_OTHER_PLAYER_CHAR:
				{
					
				}
				break;
			case CharViewerType.CVT_JUST_DISPLAY_CHAR:
				{
					
				}
				break;
			}
			
			// The sprite name is the prefix followed by the star count; for example, 5 stars gives
			// "icon_star_gold5".
			_spriteCurrentStar.spriteName =_iconStarGold + _currentCharBasic._star;
			_spriteNextStar.spriteName =_iconStarViolet + _awakenCharBasic._star;
			
			// This resizes each sprite to the native size of its newly assigned image.
			_spriteCurrentStar.MakePixelPerfect();
			_spriteNextStar.MakePixelPerfect();
		}
		else
		{
			string _text = string.Empty;

			// An already awakened character gets text 1427, and any other grow type gets 1428.
			GrowType _growType = (GrowType)_basic._growType;

			if (_growType == GrowType.GT_AWAKEN_COMPLETE)
			{
				_text = LocalTextData.GetLocalText(1427);
			}
			else
			{
				_text = LocalTextData.GetLocalText(1428);
			}

			_objectComplete.SetActive(true);
			_objectComplete.SendMessage("SetText", _text);
		}


	}
}
