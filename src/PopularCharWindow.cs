/*
 * Updates the help text whenever a tab is selected, casting the tab index straight to
 * PopularCharTabType.
 */
using UnityEngine;

public class PopularCharWindow : MonoBehaviour
{
	public GameObject _objectHelpText		= null;


	void OnFixedSelect( int _tabIndex )
	{
		SetHelpText( (PopularCharTabType)_tabIndex );
	}

	void OnSelect( int _tabIndex )
	{
		SetHelpText( (PopularCharTabType)_tabIndex );
	}

	void SetHelpText( PopularCharTabType _type )
	{
		int localTextCode = 0;

		switch( _type )
		{
		case PopularCharTabType.PCTT_DUEL:
			{
				localTextCode		= 2702;
			}
			break;
		case PopularCharTabType.PCTT_NEWSTAR_DUEL:
			{
				localTextCode		= 2868;
			}
			break;
		// Attack and defence world boss tabs share one help text; an unmatched type leaves the
		// code at 0, which is still looked up and sent.
		case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
		case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
			{
				localTextCode		= 2739;
			}
			break;
		}

		_objectHelpText.SendMessage( "SetText" , LocalTextData.GetLocalText( localTextCode ) );
	}
}
