/*
 * Plays the arena history match intro. In Awake, for an arena history battle, it sets both player
 * IDs and picks one character illustration per deck using an index taken from clock ticks. The
 * chosen prefab is spawned through NpcPrefabsManager under that side's character object, with blue
 * turned 180 degrees. Both character objects then get a depth offset in every case. Spawned
 * prefabs are kept in a list and returned on disable, unless the loading manager reports that the
 * level is not changing.
 */
using System.Collections.Generic;
using UnityEngine;


public class BattleReadyExtendArenaHistoryMatchEffect : MonoBehaviour {
	
	public GameObject _objectBlueChar;
	public GameObject _objectRedChar;
	public GameObject _objectBlueID;
	public GameObject _objectRedID;
	
	public Animation _anim;
	
	/// <summary>
	/// The chosen prefab name has its last character replaced by this value.
	/// </summary>
	const string _npcPrefebLastNumber = "1";
	public string _animName = string.Empty;
	public string _DefaultIllust = "npc1_1";
	
		/// <summary>
		/// PlayVoice sends this name. Awake never passes _isOwner as true, so here it keeps "none".
		/// </summary>
		string _ownerNpcPrefeb = "none";
		List<GameObject> _objectCharIllustList = new List<GameObject>();
		
		
		void Awake () {
			if (BattlePlayManager.IsArenaHistory () == true) {
				ArenaBattleHistoryBasic _arenahistorybasic = BattlePlayManager.GetArenaBattleHistoryBasic();
				
				BattlePlayData _blueData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
				BattlePlayData _redData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
							
				_objectBlueID.SendMessage("SetText", _blueData.GetID());
				_objectRedID.SendMessage("SetText", _redData.GetID());
				
				// Ticks modulo 10000 gives 0 to 9999. Each side reads the clock separately, so the
				// two values can differ.
				IllustCharRandomSelect(_arenahistorybasic.GetBlueBattleDeck(),_objectBlueChar, (int)(System.DateTime.Now.Ticks % 10000),
					Quaternion.Euler(new Vector3(0f,180f,0f))
				);
				
				IllustCharRandomSelect(_arenahistorybasic.GetRedBattleDeck(), _objectRedChar, (int)(System.DateTime.Now.Ticks % 10000),
					Quaternion.identity
				);
			}
			_objectBlueChar.SendMessage("AddDepth", -100);
			_objectRedChar.SendMessage("AddDepth", -200);
		}
		
		void OnDisable() {
		
			// 로딩 매니저에서 씬 로딩을 위해 호출되었을 경우는 현재 프리팹이 사라지고 다시 프리팹을 생성할 필요가 없으므로 예외 처리함
			if( LoadingManager.IsNotChangeLevel() )
			{
				return;
			}
			// Destroying is deferred until the end of the frame, so the loop below still runs and
			// returns every spawned prefab.
			DestroyObject(gameObject);
			for(int i = 0, max=_objectCharIllustList.Count; i < max ; ++i)
			{
				NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectCharIllustList[i], false);
			}
		}
		
		void IllustCharRandomSelect(List< SimpleBattleData > _simplebattledatalist, GameObject _objectCharSprite, int _rating, Quaternion _quaternionRotation, bool _isOwner = false) {
			List< SimpleBattleData> _simplebattledatalisttemp = new List< SimpleBattleData>();
			
			// 캐릭터들 중에서 npc가 있는 캐릭터리스트 구축 시키기(list all npc chars)
			for (int i=0; i<_simplebattledatalist.Count; i++) {
				if ((_simplebattledatalist[i].GetCharBasic () != null)
				    && !string.IsNullOrEmpty (_simplebattledatalist [i].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[i]._costumeCode)._npcPrefeb)
				    && (_simplebattledatalist [i].GetCharBasic().GetCharDesignBasic(_simplebattledatalist[i]._costumeCode)._npcPrefeb != "none")) {
					
					_simplebattledatalisttemp.Add (_simplebattledatalist[i]);
				}		
			}
			
			
			// npc가 있는 캐릭터리스트가 레이팅의 순서에 따라 나옴
			GameObject _npc = null;
			if (_simplebattledatalisttemp.Count > 0) {
				// npc가 있는 캐릭터들 중에 현재 시스템의 티크값의 마지막 숫자의 값으로 선출 한밤중에 12시에 켜면 앞에캐릭
				int _tempInt = _rating % _simplebattledatalisttemp.Count;
				string _illustString;
				
				_illustString = _simplebattledatalisttemp [_tempInt].GetCharBasic().GetCharDesignBasic(_simplebattledatalisttemp[_tempInt]._costumeCode)._npcPrefeb;
				if(_isOwner){
					_ownerNpcPrefeb = _illustString;
				}
				
				//마지막자리만 1로 고정
				_illustString = _illustString.Remove(_illustString.Length-1) + _npcPrefebLastNumber;
				_npc = NpcPrefabsManager.Instance.GetNpcPrefab (_illustString, _objectCharSprite.transform, Vector3.zero, _quaternionRotation);		
			} else {
				// 몇가지의 조건이 해당이 안될경우라면 디폴트로 나옴(the cases decided not to open case, open default)
				if(_isOwner){
					_ownerNpcPrefeb = _DefaultIllust;
				}
				// With no candidates, the default illustration is spawned instead.
				_npc = NpcPrefabsManager.Instance.GetNpcPrefab(_DefaultIllust, _objectCharSprite.transform, Vector3.zero, _quaternionRotation);
			}
			_npc.SetActive(true);
			// Tracked so that OnDisable can return it to the manager.
			_objectCharIllustList.Add(_npc);
		}//IllustCharRandomSelect
		
		void PlayAnim () {
			_anim.Play (_animName);
		}
		
		void PlayVoice(){
			gameObject.SendMessage("SetBattleVoicePlayerType", BattleVoicePlayerType.BVPT_MATHCHING);
			gameObject.SendMessage("AutoStartVoiceBattlePlay", _ownerNpcPrefeb);
		}
	}//MonoBehaviour
