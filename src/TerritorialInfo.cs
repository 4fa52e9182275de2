/*
 * Fills a tile info label with the owner's ID, the territory object's name and the leader
 * character's icon, given a TerritoryInvenBasic by message. SetTerritoryInvenBasic first resets
 * the vertical layout, then reads the battle play data and passes control to UpdatePlayData.
 */
using UnityEngine;

public class TerritorialInfo : MonoBehaviour
{
    public UILabel _labelID;
    public UILabel _labelTitle;
    public GameObject _objectCharIcon;              // 리더 캐릭터 아이콘.

    public Transform _transformID;                  // 아이디 트랜스폼
    public Transform _transformTitle;               // 타이틀 트랜스폼
    public Transform _transformCharIcon;            // 캐릭터 아이콘 트랜스폼
    public float _offset1TextY;                     // 글씨 간격
    public float _offset1IconY;                     // 아이콘 간격

    private BattlePlayData _battlePlayData;
    private TerritoryInvenBasic _territoryInvenBasic;

    // 비활성화 되었을 때.
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    // 유저 설정.
    private void SetTerritoryInvenBasic(TerritoryInvenBasic _basic)
    {
        _territoryInvenBasic = _basic;

        // Only Y is reset, X is kept; the title sits 30 units below the ID line.
        _transformID.localPosition = new Vector3(_transformID.localPosition.x, _offset1TextY);
        _transformTitle.localPosition = new Vector3(_transformTitle.localPosition.x, _offset1TextY - 30.0f);
        _transformCharIcon.localPosition = new Vector3(_transformCharIcon.localPosition.x, _offset1IconY);

        _battlePlayData = _territoryInvenBasic.GetBattlePlayData();

        _labelTitle.text = _territoryInvenBasic.GetObjectBasic()._name;
        UpdatePlayData();
    }

    // 플레이 데이터 설정.
    private void UpdatePlayData()
    {
        _labelID.text = _battlePlayData.GetID();

        // 리더 카드.
        CharBasic basic;
        SimpleBattleData sbData = _battlePlayData.GetLeaderChar();

        basic = sbData.GetCharBasic();
        // The icon changes only when the leader's CharBasic is found; the leader's costume code
        // selects the design.
        if (basic != null)
            _objectCharIcon.SendMessage("ChangeSpriteByPath", basic.GetCharDesignBasic(_battlePlayData.GetLeaderChar()._costumeCode)._uiIconImageName);
    }
}
