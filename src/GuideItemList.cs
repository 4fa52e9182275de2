/*
 * Drives a recycling scroll list of guide entries, grouped by tab key from GuideData. Awake
 * creates ten grid items, each told to report clicks back here; UIWrapContent then calls
 * OnInitializeItem to fill whichever items are on screen. A click arrives as OnSelectItem, which
 * stores the current entry, tells _objectParent and refreshes all items so the highlight moves.
 * Next, previous and index selection use the same path and also scroll the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectParent;

    /// <summary>
    /// Number of grid items made in Awake, also used as the visible count when capping scroll
    /// positions.
    /// </summary>
    private int _maxGridItem = 10;
    private UIWrapContent _uiWrapContent;
    private int _currentKey;
    private Dictionary<int, List<GuideItemBasic>> _dictionaryList;
    private GuideItemBasic _currentBasic;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        _dictionaryList = GuideData.GetGroupDictionary();

        Transform cachedTransform = transform;

        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject objectPrefab = Instantiate(Resources.Load("Prefabs/Guide/GuideListGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform cachedPrefabTransform = objectPrefab.transform;
            cachedPrefabTransform.parent = cachedTransform;
            cachedPrefabTransform.localScale = Vector3.one;
            cachedPrefabTransform.localPosition = Vector3.zero;
            objectPrefab.SendMessage("SetEventTrigger", gameObject);
        }
    }

    private void InitializeInventory(int _tabIndex)
    {
        // Stops a pending InitializeComplete from an earlier tab, so the parent is told only once,
        // for this tab.
        StopAllCoroutines();

        _currentBasic = null;
        _currentKey = _tabIndex;

        if (_dictionaryList == null)
        {
            return;
        }

        if (_dictionaryList.ContainsKey(_currentKey))
        {
            // Real indexes run from zero downward, so a tab with 15 entries gets minIndex -14. A
            // missing key keeps the previous range.
            _uiWrapContent.minIndex = -(_dictionaryList[_currentKey].Count - 1);
            _uiWrapContent.maxIndex = 0;
        }

        StartPosition(0);
        StartCoroutine("InitializeComplete");
    }

    private IEnumerator InitializeComplete()
    {
        // Waits one frame so the wrap content has laid out its items before the parent hears
        // initialisation is complete.
        yield return null;

        _objectParent.SendMessage("ReplaceGridEnableComplete");
    }

    private void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // The panel offset is position times item size, so StartPosition(0) scrolls back to
            // the top.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (_dictionaryList == null)
        {
            return;
        }

        if (_dictionaryList.ContainsKey(_currentKey))
        {
            // The negative real index becomes a list index, so -3 becomes entry 3. Grid items past
            // the list end are hidden.
            uint index = (uint)Mathf.Abs(_realIndex);
            int maxCount = _dictionaryList[_currentKey].Count;

            if (index < maxCount)
            {
                GuideItemBasic basic = _dictionaryList[_currentKey][(int)index++];

                _objectGrid.SetActive(true);
                _objectGrid.SendMessage("CreateGuideItemBasic", basic);

                // Passes the current selection on, so a recycled item redraws its highlight for
                // whichever entry it now shows.
                if (_currentBasic != null)
                {
                    _objectGrid.SendMessage("OnSelectCode", _currentBasic._code);
                }
            }
            else
            {
                _objectGrid.SetActive(false);
            }
        }
    }

    void OnSelectItem(GuideItemBasic _basic)
    {
        // Re-selecting the same entry does nothing, so previous on the first entry has no effect.
        if (_currentBasic != _basic)
        {
            _currentBasic = _basic;
            _objectParent.SendMessage("SelectTarget", _currentBasic);
            _uiWrapContent.UpdateAllItem();
        }
    }

    void OnNextGuide()
    {
        if (_currentBasic == null)
        {
            return;
        }

        if (_dictionaryList == null)
        {
            return;
        }

        if (_dictionaryList.ContainsKey(_currentKey))
        {
            int maxCount = _dictionaryList[_currentKey].Count;
            int position = 0;

            // If the current entry is the last, position becomes the list count and nothing is
            // selected; if it is not found, position stays 0.
            for (int i = 0; i < maxCount; i++)
            {
                if (_dictionaryList[_currentKey][i]._code == _currentBasic._code)
                {
                    position = (i + 1);

                    if (position < maxCount)
                    {
                        OnSelectItem(_dictionaryList[_currentKey][position]);
                        break;
                    }
                }
            }

            if (maxCount > _maxGridItem)
            {
                // Scrolls only when the list holds more entries than grid items, capping the
                // position at count minus (_maxGridItem - 1). With 15 entries, a position of 12
                // scrolls to 6, so the last rows stay filled.
                UpdateGridPosition(Mathf.Min(position, (maxCount - (_maxGridItem - 1))));
            }
        }
    }

    void OnPrevGuide()
    {
        if (_currentBasic == null)
        {
            return;
        }

        if (_dictionaryList == null)
        {
            return;
        }

        if (_dictionaryList.ContainsKey(_currentKey))
        {
            int maxCount = _dictionaryList[_currentKey].Count;
            int position = 0;

            for (int i = 0; i < maxCount; i++)
            {
                if (_dictionaryList[_currentKey][i]._code == _currentBasic._code)
                {
                    // Stepping back from the first entry stays on entry 0.
                    position = Mathf.Max(0, (i - 1));

                    OnSelectItem(_dictionaryList[_currentKey][position]);
                    break;
                }
            }

            if (maxCount > _maxGridItem)
            {
                UpdateGridPosition(Mathf.Min(position, (maxCount - (_maxGridItem - 1))));
            }
        }
    }

    void OnSelectGuide(int _index)
    {
        if (_dictionaryList == null)
        {
            return;
        }

        if (_dictionaryList.ContainsKey(_currentKey))
        {
            int maxCount = _dictionaryList[_currentKey].Count;

            // _index is used directly as the list index within the current tab.
            OnSelectItem(_dictionaryList[_currentKey][_index]);

            if (maxCount > _maxGridItem)
            {
                UpdateGridPosition(Mathf.Min(_index, (maxCount - (_maxGridItem - 1))));
            }
        }
    }

    void UpdateGridPosition(int _position)
    {
        _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        _uiWrapContent.UpdateAllItem();
    }
}
