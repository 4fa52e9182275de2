/*
 * Shows the success random box of an occupied territory object. SetRandomBoxIcon takes over the
 * shared icon by reparenting it and applying the scale and position set in the inspector.
 * SetTerritorialInvenBasic shows or hides that icon by the object's random box index, and
 * OnSelectTrigger opens a card viewer.
 */
using UnityEngine;

public class TerritorialOccupiedInfoReturnReward : MonoBehaviour
{
    public GameObject _objectTerritoryOccupiedInfo = null;

    public Vector3 _vIconScale = Vector3.zero;
    public Vector3 _vIconPos = Vector3.zero;

    GameObject _objectRandomBoxIcon = null;

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// SetRandomBoxIcon has to run before SetTerritorialInvenBasic, because the latter uses the
    /// stored icon without a null check.
    /// </summary>
    void SetRandomBoxIcon(GameObject _object)
    {
        _objectRandomBoxIcon = _object;
        Transform _trans = _objectRandomBoxIcon.transform;
        _trans.parent = transform;
        _trans.localScale = _vIconScale;
        _trans.localPosition = _vIconPos;
    }

    void SetTerritorialInvenBasic(TerritoryInvenBasic _invenBasic)
    {
        RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_invenBasic.GetObjectBasic()._successRandomBoxIndex);

        if (randomBoxBasic == null)     // 랜덤박스 없음 예외 처리
        {
            _objectRandomBoxIcon.SetActive(false);
            return;
        }

        _objectRandomBoxIcon.SetActive(true);

        _objectRandomBoxIcon.SendMessage("SetRandomBoxBasic", randomBoxBasic);
        _objectRandomBoxIcon.SendMessage("SetEventTrigger", gameObject);
        _objectRandomBoxIcon.SendMessage("SetUniqueIndex", (uint)randomBoxBasic._index);
    }

    void OnSelectTrigger(uint _index)
    {
        // The viewer opens only when the popup reference is set and a FindObjectManager exists;
        // the received index is passed as the viewer's second argument.
        if (_objectTerritoryOccupiedInfo == null)
            return;

        if (FindObjectManager.instance != null)
        {
            // 타입 5(박스), 가챠 인덱스, 아이템 타입 1(캐릭터)
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, (int)_index, 1, 0, 0, null, null, "OnCompleteClose", false, 0));
        }
    }
}
