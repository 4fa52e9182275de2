/*
 * Pairs one territory object index with a tile created from a prefab under the given parent, so
 * the tile list can find tiles by index. The constructor activates the tile, sends it the index,
 * and asks it to update only when the user's own inventory has that object; otherwise it only
 * logs.
 */
using UnityEngine;

public class TerritorialItem
{
    private int _objectIndex;
    private GameObject _objectTile;
    private Transform _transformTile;

    public TerritorialItem(int _index, Transform _transform)
    {
        _objectIndex = _index;
        _objectTile = GameUtil.GetPrefabs("Prefabs/TerritorialGUI/TerritorialTile", _transform);
        _transformTile = _objectTile.transform;

        _objectTile.SetActive(true);
        _objectTile.SendMessage("SetObjectIndex", _objectIndex);

        TerritoryInvenBasic _invenBasic = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_objectIndex, true);
        if (_invenBasic != null)
            CreateRequestComplete();
        else
            GameUtil.Log("TerritorialItem - InvenBasic is null ObjectIndex : " + _objectIndex);
    }

    private void CreateRequestComplete()
    {
        // The update is skipped while the tile is not active in the hierarchy.
        if (!_objectTile.activeInHierarchy)
            return;

        _objectTile.SendMessage("UpdateItem");
    }

    public int GetObjectIndex()
    {
        return _objectIndex;

    }
    public GameObject GetObjectTile()
    {
        return _objectTile;
    }

    public Transform GetTransformTile()
    {
        return _transformTile;
    }
}
