/*
 * Spreads the listed child transforms over depth from this object's world z minus _zeroGap, one
 * unit further per entry, with z negated for teams other than red.
 */
using UnityEngine;

public class BattleCharDepthZero : MonoBehaviour {

	public Transform[] _transformList;
	public float _zeroGap;
	
	private TeamType _teamType;
	
	// BattleChar에서 날아오는 메시지 처리
	// Type 처리에 대한 함수가 불린다. 
	
	void SetTeam(TeamType _team){
		_teamType = _team;
	}
	
	void SetDepthZero(){

		float _count = 0f;
		float _depthZero = transform.position.z - _zeroGap;
		Vector3 _position;

		for (int i = 0, max = _transformList.Length ; i < max; ++i){
			_position = _transformList[i].localPosition;
			
			if (_teamType == TeamType.TEAM_RED){
				_position.z = _depthZero + _count;
			}
			else{
				// Example: world z 5 and gap 1 give red 4, 5, 6 and other teams -4, -5, -6.
				_position.z = -(_depthZero + _count);
			}
			
			_transformList[i].localPosition = _position;
			_count ++;
		}	
	}
}
