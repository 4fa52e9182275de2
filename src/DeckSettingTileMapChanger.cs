/*
 * On Awake, lays out the tile objects side by side for the current background map and attaches
 * that map's optional effect prefab. Each tile is sent the map's sprite path and then placed so
 * that the row is centred on the parent. After that, an effect named by the map data is loaded and
 * parented at the local origin, unless its name is "none".
 */
using UnityEngine;

//덱설정 배경맵 변경 데이터
public class DeckSettingTileMapChanger : MonoBehaviour
{
    public GameObject[] _objectTiled1List;

    private GameObject _objectEffect;

    public DeckSettingTileMapChanger()
    {
    }

    void Awake()
    {
        SetBackgroundMapData();
    }

    private void SetBackgroundMapData()
    {
        int _checkIndex = 0;
        float _width = BackgroundMapData.GetPlayMapWidth(BattlePlayManager.GetBackgroundMapIndex());
        // Integer division sets the start. With 5 tiles of width 10 it is -2*10 = -20, which
        // places the tiles at -20, -10, 0, 10 and 20. With 4 tiles it is also -20, giving -20 to
        // 10, so an even count sits half a tile to the left.
        float _currentPosX = -(_objectTiled1List.Length / 2) * _width;

        foreach(GameObject _tile in _objectTiled1List)
        {
            //스프라이트 체크
            _tile.SendMessage("CreateSprite", BackgroundMapData.GetPlayMapPath((BattlePlayManager.GetBackgroundMapIndex())));

            //위치조정
            Vector3 _v3Pos = _tile.transform.localPosition;
            // The post-increment uses the current index for this tile and then moves on to the
            // next one.
            _v3Pos.x = _currentPosX + ((_checkIndex++) * _width);
            _tile.transform.localPosition = _v3Pos;
        }

        //효과
        string _effectName = BackgroundMapData.GetPlayExtendMapEffect(BattlePlayManager.GetBackgroundMapIndex());
        if(_effectName != "none")
        {
            _objectEffect = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _effectName);
            if(_objectEffect == null)
            {
                GameUtil.Log("AddMapEffect null : " + _effectName);
                // A failed load is logged and the method ends, leaving the tiles placed but with
                // no effect attached.
                return;
            }

            _objectEffect.SetActive(true);

            Transform _effectTrans = _objectEffect.transform;
            _effectTrans.parent = transform;
            _effectTrans.localPosition = Vector3.zero;
            _effectTrans.localScale = Vector3.one;
            _effectTrans.localEulerAngles = Vector3.zero;
        }
    }
}
