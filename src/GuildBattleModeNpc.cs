/*
 * Shows the guild battle lobby NPC and its speech bubble. OnEnable hands any earlier NPC object
 * back to NpcPrefabsManager, loads the mode data if it is not cached, sets the NPC name and places
 * a new prefab at the entry position. NpcMentUpdate uses the same cached data to pick a localized
 * line from the war state, the season days left and the match type, then resizes the bubble to fit
 * that line.
 */
using UnityEngine;

public class GuildBattleModeNpc : MonoBehaviour
{
	public UISprite _backGroundSprite;

	// NPC
	public UILabel _curLabelNpcName;
	public UILabel _contentLabel;

	// 등장 애니메이션
	public Vector3 _npcEnterPos;

	GameObject _objectNpc = null;

	GuildBattleModeData _modeData = null;

	// Use this for initialization
	void OnEnable()
	{
		// Without the manager nothing is returned or created, and the old NPC reference is kept.
		if ( NpcPrefabsManager.Instance == null ) return;

		if ( _objectNpc != null )
		{
			NpcPrefabsManager.Instance.ReturnNpcPrefab( _objectNpc, false );
		}

		if ( _modeData == null )
		{
			_modeData = GuildInfoData.GetGuildBattleModeData();
		}

		if ( _modeData != null )
		{
			string prefab = _modeData._guildBattleLobbyNPCPrefab;
			_curLabelNpcName.text = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCNameCode );

			_objectNpc = NpcPrefabsManager.Instance.GetNpcPrefab( prefab, transform, _npcEnterPos, Quaternion.identity );
			if ( _objectNpc != null )
			{
				if ( _objectNpc.GetComponent<FadeEffectRecursive>() == null )
				{
					// The component is added only when missing, so enabling the object again does
					// not add a second copy.
					_objectNpc.AddComponent<FadeEffectRecursive>();
				}

				NGUITools.SetActive( _objectNpc, true );
				// Sends SetColor with 1.0 to the NPC's components, which includes the fade
				// component ensured above.
				_objectNpc.SendMessage( "SetColor", 1.0f );
			}
		}
	}

	void NpcMentUpdate( GuildWarGlobalStateType _state )
	{
		if ( _modeData == null )
		{
			_modeData = GuildInfoData.GetGuildBattleModeData();
		}

		if ( _modeData != null )
		{
			// Any state or match type without a case leaves this empty, so the bubble is cleared.
			string sipStr = string.Empty;
			switch ( _state )
			{
				case GuildWarGlobalStateType.GWST_CLOSE:
					{
						if ( GameUtil.GetRemainDay( GuildWarManager.GetSeasonRemainSec() ) <= 0 )
						{
							sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk4 );
						}
						else
						{
							GuildWarMatchType type = GuildWarManager.GetGuildWarMatchType();
							switch ( type )
							{
								case GuildWarMatchType.NONE:
									sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk5 );
									break;
								case GuildWarMatchType.GWMT_SERCHING:
								case GuildWarMatchType.GWMT_MATCH:
									sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk3 );
									break;
							}
						}
					}
					break;
				case GuildWarGlobalStateType.GWST_OPEN:
					{
						if ( GameUtil.GetRemainDay( GuildWarManager.GetSeasonRemainSec() ) == 0 )
						{
							sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk4 );
						}
						else
						{
							GuildWarMatchType type = GuildWarManager.GetGuildWarMatchType();
							switch ( type )
							{
								case GuildWarMatchType.NONE:
									sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk1 );
									break;
								case GuildWarMatchType.GWMT_SERCHING:
									sipStr = LocalTextData.GetLocalText( _modeData._guildBattleLobbyNPCTalk2 );
									break;
								// While the war is open and a match is found, the text stays
								// empty.
								case GuildWarMatchType.GWMT_MATCH:
									break;
							}
						}
					}
					break;
			}

			_contentLabel.text = sipStr;

			// Height is the printed text height plus both borders plus 2.8 times the label's
			// offset below the top border: text 40, scale 1, borders 10 and 10, label y -20 gives
			// 40 + 20 + (20 - 10) × 2.8 = 68.
			float totalHeight = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
			Vector4 border = _backGroundSprite.border;
			totalHeight += border.y + border.w + ( ( -_contentLabel.transform.localPosition.y ) - border.y ) * 2.8f;
			_backGroundSprite.height = Mathf.RoundToInt( totalHeight );
		}
	}
}
