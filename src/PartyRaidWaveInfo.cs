/*
 * Builds a fixed grid of 18 character icons and fills it from a party's current wave, placing deck
 * characters at their positions and marking defeated enemies in the same slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyRaidWaveInfo : MonoBehaviour {

    //================================================================================
	//  Variable
    //================================================================================
    public GameObject _objectWaveCount;
    public float _gap;
    public Vector3 _gridStartPos;
    /// <summary>
    /// Slot i in this list is grid position i, which the deck and enemy _position values index
    /// directly.
    /// </summary>
    private List<GameObject> _charIconObjectList = new List<GameObject>();
    //================================================================================
    //  Event
    //================================================================================
    //================================================================================
    //  Function
    //================================================================================

    private void Awake() {
        // 18 slots laid out as six columns of three.
        const int MAX = 18;
        Transform parentTransform = transform;
        
        for (int i = 0; i < MAX; i++) {
            GameObject go = Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidWaveInfoCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform cachedTransform = go.transform;
            cachedTransform.parent = parentTransform;
            cachedTransform.localScale = Vector3.one;
            // Column is i / 3 and row is i % 3, with rows going downward: i = 7 gives x = start.x
            // + 2 * gap and y = start.y - gap.
            cachedTransform.localPosition = new Vector3(_gridStartPos.x + (i / 3 * _gap), _gridStartPos.y - (i % 3 * _gap));
            _charIconObjectList.Add(go);
        }
    }

    private void SetInfo(PartyInvenBasic _partyInvenBasic) {
        _objectWaveCount.SendMessage("SetText", LocalTextData.GetLocalText(6515).Replace("@", _partyInvenBasic.CurrentWave.ToString()));

        List<PartyRaidEnemyInfo> enemyList = _partyInvenBasic.EnemyHpList;
        List<BattleDeckCharBasic> battleDeckCharList = _partyInvenBasic.GetBattleDeckCharList(0);

        for (int i = 0, iMax = _charIconObjectList.Count; i < iMax; i++) {
            // Every slot is cleared first so icons from an earlier wave do not linger.
            _charIconObjectList[i].SendMessage("SetEmpty");
        }

        for (int i = 0, iMax = battleDeckCharList.Count; i < iMax; i++) {
            // Positions outside 0..17 are skipped instead of indexing past the list.
            if (battleDeckCharList[i]._position >= 0 && battleDeckCharList[i]._position < _charIconObjectList.Count) {
                _charIconObjectList[(int) battleDeckCharList[i]._position].SendMessage("SetCharIcon", battleDeckCharList[i]._code);
            }
        }

        for (int i = 0, iMax = enemyList.Count; i < iMax; i++) {
            if (enemyList[i]._position < 0 || enemyList[i]._position >= _charIconObjectList.Count) continue;

            // An enemy at zero or less health marks its slot dead; any icon the deck loop placed
            // there stays, with the overlay on top.
            if (enemyList[i]._health <= 0) {
                _charIconObjectList[enemyList[i]._position].SendMessage("SetDeath");
            }
        }
    }
    //================================================================================
}
