/*
 * Shows a battle character either as a live idle bone prefab or as a turn-order badge.
 * SetBattleCharData loads the bone from the character's design data, replacing any earlier one,
 * and hides the badge. SetBattleCharDataBySequence hides the bone holder and shows the badge with
 * the local or world sequence number.
 */
using UnityEngine;

public class BattleCharDragItem : MonoBehaviour {
	
	public Transform _transformBoneChar;
	public GameObject _objectSequence;
	public GameObject _objectSequenceNumber;
	public string _stringTurn1Name;
	public string _stringTurn2Name;
	
	private BattleCharData _battleCharData;
	private GameObject _objectIdleBone;

	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
	void SetBattleCharData(BattleCharData _data){
		
		_battleCharData = _data;
		
		CharBasic _charBasic = _battleCharData.GetChar();
		
		if (_charBasic == null){
			return;
		}
	
		_objectSequence.SetActive(false);

		// The earlier bone is destroyed first so repeated calls keep one instance under the
		// holder.
		if (_objectIdleBone){
			Destroy(_objectIdleBone);
			_objectIdleBone = null;
		}
		
		_transformBoneChar.gameObject.SetActive(true);
		_objectIdleBone = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _battleCharData.GetCharDesignBasic()._idleBone);
		
		// If loading fails the holder stays active but empty.
		if (_objectIdleBone == null){
			return;
		}
		
		Transform _transformIdleBone = _objectIdleBone.transform;
		_transformIdleBone.parent = _transformBoneChar;
		
		_transformIdleBone.localScale = Vector3.one;
		_transformIdleBone.localPosition = Vector3.zero;
		_transformIdleBone.localEulerAngles = Vector3.zero;
		_objectIdleBone.SetActive(true);
		
		// Red characters are turned 180 degrees on y and get z scale -1, so they are mirrored.
		if (_battleCharData.GetTeam() == TeamType.TEAM_RED){
			_transformIdleBone.Rotate(0f, 180f, 0f);
			_transformIdleBone.localScale = new Vector3(_transformIdleBone.localScale.x, _transformIdleBone.localScale.y, -1);
		}
		
	
	}
	
	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
	void SetBattleCharDataBySequence(BattleCharData _data){
		_battleCharData = _data;

		_transformBoneChar.gameObject.SetActive(false);
		_objectSequence.SetActive(true);
		
		int _number = _battleCharData.GetSequence();
		
		if (BattlePlayManager.IsSequenceLocalView() == false){
			_number = _battleCharData.GetWorldSequence();
		}

		_objectSequenceNumber.SendMessage("SetNumber", _number);
		
		// Only number 1 takes the first-turn sprite; every other number uses the second.
		if (_number == 1){
			_objectSequence.SendMessage("ChangeSpriteByName", _stringTurn1Name);
		}
		else{
			_objectSequence.SendMessage("ChangeSpriteByName", _stringTurn2Name);
		}
		
		
		
	}	
}
