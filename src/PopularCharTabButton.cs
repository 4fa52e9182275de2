/*
 * Sets a popular-character tab's title once at Awake from a text code chosen by _tabType, or hides
 * the tab when its mode is closed.
 */
using UnityEngine;

public class PopularCharTabButton : MonoBehaviour
{
	public GameObject	_objectTitle		= null;
	public PopularCharTabType	_tabType		= PopularCharTabType.PCTT_DUEL;

	void Awake( )
	{
		int localText = 0;

		// New-star duel and both world boss tabs hide themselves when their open flag is 0;
		// localText then stays 0, so the title below is left untouched.
		switch( _tabType )
		{
		case PopularCharTabType.PCTT_DUEL:
			{
				localText = 2341;
			}
			break;
		case PopularCharTabType.PCTT_NEWSTAR_DUEL:
			{
				NewStarDuelBattleModeData data = NewStarDuelData.GetData();

				if( data._openNewStarDuelMode == 0 )
				{
					gameObject.SetActive( false );
				}
				else
				{
					localText		= 2853;
				}
			}
			break;
		case PopularCharTabType.PCTT_WORLDBOSS_ATTACK:
			{
				WorldBossBasicList list = WorldBossData.GetWorldBossBasicList();
				
				if( list._openWorldBoss == 0 )
				{
					gameObject.SetActive( false );
				}
				else
				{
					localText		= 2759;
				}
			}
			break;
		case PopularCharTabType.PCTT_WORLDBOSS_DEFENCE:
			{
				WorldBossBasicList list = WorldBossData.GetWorldBossBasicList();
				
				if( list._openWorldBoss == 0 )
				{
					gameObject.SetActive( false );
				}
				else
				{
					localText		= 2780;
				}
			}
			break;
		}

		if( 0 != localText )
		{
			_objectTitle.SendMessage( "SetText" , LocalTextData.GetLocalText( localText ) );
		}
	}
}
