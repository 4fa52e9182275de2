/*
 * Fills both sides of a duel match-up screen, blue and red, with each player's tier icon, rank,
 * ID, rating and a character illustration. Awake picks the data sources from whichever of four
 * duel modes is active and decides, side by side, whether that side is the local user or the other
 * player. It then calls SetPlayData for the text and tier icon, and IllustCharRandomSelect for the
 * illustration. IllustCharRandomSelect records every illustration it takes from NpcPrefabsManager
 * in _objectCharIllustList so OnDisable can hand them back. It also stores the owner's prefab
 * name, which PlayVoice later passes along as the voice key.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleReadyExtendDuelMatchEffect : MonoBehaviour {

	public GameObject _objectBlueChar = null;
	public GameObject _objectRedChar = null;	
	
	public GameObject _objectBlueTierIcon = null;
	public GameObject _objectRedTierIcon = null;
	
	public GameObject _objectBlueRank = null;
	public GameObject _objectRedRank = null;

	public UILabel _labelBlueID = null;
	public UILabel _labelRedID = null;

	public UILabel _labelBlueRating = null;
	public UILabel _labelRedRating = null;

	/// <summary>
	/// Gradient pairs for the ID label. The Owner pair marks the local user's side and the Other
	/// pair the opponent. In a history the user did not take part in, both sides get the Owner
	/// pair.
	/// </summary>
	public Color _colorOwnerIDTop;
	public Color _colorOwnerIDBottom;
	public Color _colorOtherIDTop;
	public Color _colorOtherIDBottom;

	public Animation _anim = null;
	public string _animName = string.Empty;
	/// <summary>
	/// Replaces the final character of the chosen prefab name before loading, so "abc_3" is loaded
	/// as "abc_1".
	/// </summary>
	const string _npcPrefebLastNumber = "1";
	/// <summary>
	/// Used when no deck entry has a usable prefab name; it is loaded as written, without the
	/// last-character replacement.
	/// </summary>
	public string _DefaultIllust = "npc1_1";
	/// <summary>
	/// The owner's prefab name before the last-character replacement. It stays "none" when no call
	/// passes _isOwner, as in a history not owned by the user.
	/// </summary>
	string _ownerNpcPrefeb = "none";
	/// <summary>
	/// Every illustration fetched from the pool by IllustCharRandomSelect, kept so OnDisable can
	/// return each one.
	/// </summary>
	List<GameObject> _objectCharIllustList = new List<GameObject>();

	/// <summary>
	/// Blue illustrations are requested with a 180° Y rotation and red with identity, and _isOwner
	/// is passed as true only for the user's own side. IDs always come from
	/// BattlePlayManager.GetPlayData, while rank, rating and deck come from the mode-specific
	/// manager or history record.
	/// </summary>
	void Awake() {
		// Live duel: the owner team's side shows DuelModeManager's own rank, rating and duel deck;
		// the other side shows the matched enemy.
		if (BattlePlayManager.IsDuelBattlePlayMode()) {
			if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE) {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					DuelModeManager.GetDuelRank(),
					DuelModeManager.GetDuelRating(),
					_objectBlueTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					CharDeckManager.GetDuelDeckToSimpleBattleDataList(),
					_objectBlueChar,
					DuelModeManager.GetDuelRating(),
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)),
					true
				);
			} else {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					DuelModeManager.GetMatchEnemyRank(),
					DuelModeManager.GetMatchEnemyRating(),
					_objectBlueTierIcon,
					_colorOtherIDTop,
					_colorOtherIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					DuelModeManager.GetEnemySimpleBattleData(),
					_objectBlueChar,
					DuelModeManager.GetMatchEnemyRating(),
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
				);
			}
			
			// Red is checked separately from blue, so exactly one side gets owner data when the
			// owner team is blue or red. With any other team value, both sides show enemy data.
			if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED) {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					DuelModeManager.GetDuelRank(),
					DuelModeManager.GetDuelRating(),
					_objectRedTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					CharDeckManager.GetDuelDeckToSimpleBattleDataList(),
					_objectRedChar,
					DuelModeManager.GetDuelRating(),
					Quaternion.identity,
					true
				);
			} else {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					DuelModeManager.GetMatchEnemyRank(),
					DuelModeManager.GetMatchEnemyRating(),
					_objectRedTierIcon,
					_colorOtherIDTop,
					_colorOtherIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					DuelModeManager.GetEnemySimpleBattleData(),
					_objectRedChar,
					DuelModeManager.GetMatchEnemyRating(),
					Quaternion.identity
				);
			}
		} else if (BattlePlayManager.IsDuelBattleHistoryMode()) {
			// Replay of a recorded duel: every value comes from the history record rather than
			// from the live managers.
			DuelHistoryBasic duelHistoryBasic = BattlePlayManager.GetDuelHistoryBasic();

			// When the user took part, comparing the blue index with the user index decides which
			// side gets owner colours and _isOwner.
			if (duelHistoryBasic.IsOwnerHistory()) {
				if (duelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex()) {
					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
						_objectBlueChar,
						_objectBlueRank,
						duelHistoryBasic.GetBlueRank(),
						duelHistoryBasic.GetBlueRating(),
						_objectBlueTierIcon,
						_colorOwnerIDTop,
						_colorOwnerIDBottom,
						_labelBlueID,
						_labelBlueRating
					);

					IllustCharRandomSelect(
						duelHistoryBasic.GetBlueBattleDeck(),
						_objectBlueChar,
						duelHistoryBasic.GetBlueRating(),
						Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)),
						true
					);

					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
						_objectRedChar,
						_objectRedRank,
						duelHistoryBasic.GetRedRank(),
						duelHistoryBasic.GetRedRating(),
						_objectRedTierIcon,
						_colorOtherIDTop,
						_colorOtherIDBottom,
						_labelRedID,
						_labelRedRating
					);

					IllustCharRandomSelect(
						duelHistoryBasic.GetRedBattleDeck(), 
						_objectRedChar,
						duelHistoryBasic.GetRedRating(),
						Quaternion.identity
					);
				} else {
					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
						_objectBlueChar,
						_objectBlueRank,
						duelHistoryBasic.GetBlueRank(),
						duelHistoryBasic.GetBlueRating(),
						_objectBlueTierIcon,
						_colorOtherIDTop,
						_colorOtherIDBottom,
						_labelBlueID,
						_labelBlueRating
					);

					IllustCharRandomSelect(
						duelHistoryBasic.GetBlueBattleDeck(),
						_objectBlueChar,
						duelHistoryBasic.GetBlueRating(),
						Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
					);

					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
						_objectRedChar,
						_objectRedRank,
						duelHistoryBasic.GetRedRank(),
						duelHistoryBasic.GetRedRating(),
						_objectRedTierIcon,
						_colorOwnerIDTop,
						_colorOwnerIDBottom,
						_labelRedID,
						_labelRedRating
					);

					IllustCharRandomSelect(
						duelHistoryBasic.GetRedBattleDeck(),
						_objectRedChar,
						duelHistoryBasic.GetRedRating(),
						Quaternion.identity,
						true
					);
				}
			} else {
				// History of other players: both sides use the Owner colour pair and neither
				// passes _isOwner, so _ownerNpcPrefeb keeps "none".
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					duelHistoryBasic.GetBlueRank(),
					duelHistoryBasic.GetBlueRating(),
					_objectBlueTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					duelHistoryBasic.GetBlueBattleDeck(),
					_objectBlueChar,
					duelHistoryBasic.GetBlueRating(),
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
				);

				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					duelHistoryBasic.GetRedRank(),
					duelHistoryBasic.GetRedRating(),
					_objectRedTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					duelHistoryBasic.GetRedBattleDeck(),
					_objectRedChar,
					duelHistoryBasic.GetRedRating(),
					Quaternion.identity
				);
			}
		} else if (BattlePlayManager.IsNewStarDuelPlayMode()) {
			// Same layout as the live duel, but the owner's rank and rating come from
			// NewStarDuelManager.UserInfo and the deck from the new-star duel deck.
			if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE) {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					NewStarDuelManager.UserInfo.DuelRank,
					NewStarDuelManager.UserInfo.DuelRating,
					_objectBlueTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					CharDeckManager.GetNewStarDuelDeckToSimpleBattleDataList(),
					_objectBlueChar,
					NewStarDuelManager.UserInfo.DuelRating,
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)),
					true
				);
			} else {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					NewStarDuelManager.GetMatchEnemyRank(),
					NewStarDuelManager.GetMatchEnemyRating(),
					_objectBlueTierIcon,
					_colorOtherIDTop,
					_colorOtherIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					NewStarDuelManager.GetEnemySimpleBattleData(),
					_objectBlueChar,
					NewStarDuelManager.GetMatchEnemyRating(),
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
				);
			}

			if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED) {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					NewStarDuelManager.UserInfo.DuelRank,
					NewStarDuelManager.UserInfo.DuelRating,
					_objectRedTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					CharDeckManager.GetNewStarDuelDeckToSimpleBattleDataList(),
					_objectRedChar,
					NewStarDuelManager.UserInfo.DuelRating,
					Quaternion.identity,
					true
				);
			} else {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					NewStarDuelManager.GetMatchEnemyRank(),
					NewStarDuelManager.GetMatchEnemyRating(),
					_objectRedTierIcon,
					_colorOtherIDTop,
					_colorOtherIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					NewStarDuelManager.GetEnemySimpleBattleData(),
					_objectRedChar,
					NewStarDuelManager.GetMatchEnemyRating(),
					Quaternion.identity
				);
			}
		} else if (BattlePlayManager.IsNewStarDuelHistoryMode()) {
			// Same three-way layout as the duel history branch, reading from the new-star history
			// record.
			NewStarDuelHistoryBasic newStarDuelHistoryBasic = BattlePlayManager.GetNewStarDuelHistoryBasic();

			if (newStarDuelHistoryBasic.IsOwnerHistory()) {
				if (newStarDuelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex()) {
					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
						_objectBlueChar,
						_objectBlueRank,
						newStarDuelHistoryBasic.GetBlueRank(),
						newStarDuelHistoryBasic.GetBlueRating(),
						_objectBlueTierIcon,
						_colorOwnerIDTop,
						_colorOwnerIDBottom,
						_labelBlueID,
						_labelBlueRating
					);

					IllustCharRandomSelect(
						newStarDuelHistoryBasic.GetBlueBattleDeck(),
						_objectBlueChar,
						newStarDuelHistoryBasic.GetBlueRating(),
						Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)),
						true
					);

					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
						_objectRedChar,
						_objectRedRank,
						newStarDuelHistoryBasic.GetRedRank(),
						newStarDuelHistoryBasic.GetRedRating(),
						_objectRedTierIcon,
						_colorOtherIDTop,
						_colorOtherIDBottom,
						_labelRedID,
						_labelRedRating
					);

					IllustCharRandomSelect(
						newStarDuelHistoryBasic.GetRedBattleDeck(),
						_objectRedChar,
						newStarDuelHistoryBasic.GetRedRating(),
						Quaternion.identity
					);
				} else {
					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
						_objectBlueChar,
						_objectBlueRank,
						newStarDuelHistoryBasic.GetBlueRank(),
						newStarDuelHistoryBasic.GetBlueRating(),
						_objectBlueTierIcon,
						_colorOtherIDTop,
						_colorOtherIDBottom,
						_labelBlueID,
						_labelBlueRating
					);

					IllustCharRandomSelect(
						newStarDuelHistoryBasic.GetBlueBattleDeck(),
						_objectBlueChar,
						newStarDuelHistoryBasic.GetBlueRating(),
						Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
					);

					SetPlayData(
						BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
						_objectRedChar,
						_objectRedRank,
						newStarDuelHistoryBasic.GetRedRank(),
						newStarDuelHistoryBasic.GetRedRating(),
						_objectRedTierIcon,
						_colorOwnerIDTop,
						_colorOwnerIDBottom,
						_labelRedID,
						_labelRedRating
					);

					IllustCharRandomSelect(
						newStarDuelHistoryBasic.GetRedBattleDeck(),
						_objectRedChar,
						newStarDuelHistoryBasic.GetRedRating(),
						Quaternion.identity,
						true
					);
				}
			} else {
				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE),
					_objectBlueChar,
					_objectBlueRank,
					newStarDuelHistoryBasic.GetBlueRank(),
					newStarDuelHistoryBasic.GetBlueRating(),
					_objectBlueTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelBlueID,
					_labelBlueRating
				);

				IllustCharRandomSelect(
					newStarDuelHistoryBasic.GetBlueBattleDeck(),
					_objectBlueChar,
					newStarDuelHistoryBasic.GetBlueRating(),
					Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))
				);

				SetPlayData(
					BattlePlayManager.GetPlayData(TeamType.TEAM_RED),
					_objectRedChar,
					_objectRedRank,
					newStarDuelHistoryBasic.GetRedRank(),
					newStarDuelHistoryBasic.GetRedRating(),
					_objectRedTierIcon,
					_colorOwnerIDTop,
					_colorOwnerIDBottom,
					_labelRedID,
					_labelRedRating
				);

				IllustCharRandomSelect(
					newStarDuelHistoryBasic.GetRedBattleDeck(),
					_objectRedChar,
					newStarDuelHistoryBasic.GetRedRating(),
					Quaternion.identity
				);
			}
		}

		// Runs after both illustrations have been parented under these objects, and runs even when
		// no mode matched. Blue and red receive different offsets (-100 and -200), so the two
		// sides draw at different depths.
		_objectBlueChar.SendMessage("AddDepth", -100);
		_objectRedChar.SendMessage("AddDepth", -200);
	}

	void OnDisable () {
		// When IsNotChangeLevel is true, the method returns early and the object and its
		// illustrations stay as they are.
		if (LoadingManager.IsNotChangeLevel()) { return; }

		// Each illustration is handed back to the pool before this object is destroyed. When no
		// pool instance exists, the return is skipped and only the destroy runs.
		if (NpcPrefabsManager.Instance != null) {
			for (int i = 0, max = _objectCharIllustList.Count; i < max; i++) {
				NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectCharIllustList[i], false);
			}
		}

		DestroyObject(gameObject);
	}
	
	/// <summary>
	/// The tier icon is looked up by rank and rating in the tier table for the active mode family.
	/// If the lookup returns null, the icon keeps its current sprite. The name label's gradient and
	/// text, and the rating label, are always written.
	/// </summary>
	void SetPlayData(
		BattlePlayData _battlePlayData, 
		GameObject _objectCharSprite,
		GameObject _objectRank,
		int _rank,
		int _rating,
		GameObject _objectTier, 
		Color _colorTop,
		Color _colorBottom,
		UILabel _labelName,
		UILabel _labelRating
	) {
		// Live play and history of the same family share one tier table; when neither family is
		// active, the tier icon is left untouched.
		if (BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsDuelBattleHistoryMode()) {
			DuelBattleTierBasic basic = DuelModeData.GetTierBasic(_rank, _rating);
			if (basic != null) {
				_objectTier.SendMessage("ChangeSpriteByPath", basic._tierIconPath);
			}
		} else if (BattlePlayManager.IsNewStarDuelPlayMode() || BattlePlayManager.IsNewStarDuelHistoryMode()) {
			NewStarDuelTierBasic basic = NewStarDuelData.GetTierBasic(_rank, _rating);
			if (basic != null) {
				_objectTier.SendMessage("ChangeSpriteByPath", basic._tierIconPath);
			}
		}

		// A rank of 0 hides the rank object. Otherwise rank 3 is shown as "3" followed by local
		// text 85.
		if (_rank != 0) {
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", string.Format("{0}{1}", _rank.ToString(), LocalTextData.GetLocalText(85)));
		} else {
			_objectRank.SetActive(false);
		}

		_labelName.gradientTop = _colorTop;
		_labelName.gradientBottom = _colorBottom;
		_labelName.text = _battlePlayData.GetID();

		// Rating 1500 becomes local text 1406, a space, then "1500".
		_labelRating.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating);
	}
	
	/// <summary>
	/// The pick is deterministic rather than random: the rating modulo the number of eligible deck
	/// entries chooses the character. A red-side alternate prefab can override both the name and
	/// the rotation.
	/// </summary>
	void IllustCharRandomSelect(
		List<SimpleBattleData> _simplebattledatalist,
		GameObject _objectCharSprite,
		int _rating,
		Quaternion _quaternionRotation,
		bool _isOwner = false
	) {
		// Only entries whose char basic exists and whose design for the entry's costume code has a
		// prefab name that is neither empty nor "none" are eligible.
		List<SimpleBattleData> npcIndex = new List<SimpleBattleData>();

		int index;
		for (index = 0; index < _simplebattledatalist.Count; index++) {
			if (_simplebattledatalist[index].GetCharBasic() != null
				&& !string.IsNullOrEmpty(_simplebattledatalist[index].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[index]._costumeCode)._npcPrefeb)
				&& _simplebattledatalist[index].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[index]._costumeCode)._npcPrefeb != "none"
			) {
				npcIndex.Add(_simplebattledatalist[index]);
			}
		}

		GameObject objectIllustInfo = null;
		if (0 < npcIndex.Count) {
			// With 5 eligible entries and rating 1234, 1234 % 5 = 4, which selects the fifth
			// entry; the same rating always yields the same character.
			int count = _rating % npcIndex.Count;

			string NpcPrefeb = npcIndex[count].GetCharBasic().GetCharDesignBasic(npcIndex[count]._costumeCode)._npcPrefeb;
			// When the target is the red object and the design has an R variant other than "none",
			// that variant is used with a 180° Y rotation, replacing the rotation passed in.
			if (npcIndex[count].GetCharBasic().GetCharDesignBasic(npcIndex[count]._costumeCode)._npcPrefebR != "none"
				&& _objectCharSprite == _objectRedChar			
			) {
				_quaternionRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
				NpcPrefeb = npcIndex[count].GetCharBasic().GetCharDesignBasic(npcIndex[count]._costumeCode)._npcPrefebR;
			}
			if (_isOwner) {
				// Stored before the last-character replacement, so the voice key is the design's
				// own name.
				_ownerNpcPrefeb = NpcPrefeb;
			}

			// The final character is dropped and "1" appended, so "abc_2" becomes "abc_1".
			NpcPrefeb = NpcPrefeb.Remove(NpcPrefeb.Length - 1) + _npcPrefebLastNumber;
			
			objectIllustInfo = NpcPrefabsManager.Instance.GetNpcPrefab(
				NpcPrefeb,
				_objectCharSprite.transform,
				Vector3.zero,
				_quaternionRotation
			);
		} else {
			// An empty list, or one with no eligible entries, falls back to the default
			// illustration.
			if (_isOwner) {
				_ownerNpcPrefeb = _DefaultIllust;
			}

			objectIllustInfo = NpcPrefabsManager.Instance.GetNpcPrefab(
				_DefaultIllust,
				_objectCharSprite.transform,
				Vector3.zero,
				_quaternionRotation
			);
		}

		// Every path produces an instance, which is activated and recorded for return in
		// OnDisable.
		objectIllustInfo.SetActive(true);
		_objectCharIllustList.Add(objectIllustInfo);
	}

	void PlayAnim() {
		// Plays the clip named by _animName on the assigned Animation.
		_anim.Play(_animName);
	}

	void PlayVoice() {
		// SendMessage runs synchronously, so the voice player type is set before the start message
		// carries the owner's prefab name.
		gameObject.SendMessage("SetBattleVoicePlayerType", BattleVoicePlayerType.BVPT_MATHCHING);
		gameObject.SendMessage("AutoStartVoiceBattlePlay", _ownerNpcPrefeb);
	}
}
