/*
 * Shows story book pages made of art and text prefabs loaded from bundles. The objects are cached
 * per page number in _dictionaryWebNovel. There are two entry points: SetStoryRelationships shows
 * a single unpaged entry, and SetStoryBookNovel shows a paged novel that the next and previous
 * buttons step through. OnDisable destroys every cached object and clears the cache, so the next
 * open starts from page 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryBookWindow : MonoBehaviour
{
	public GameObject _objectNextPage;
	public GameObject _objectPrevPage;
	public UILabel _labelPage;

	public GameObject _objectWebNovelArt;
	public GameObject _objectNovelText;

	public GameObject _objectScrollPanel;

	private List<StoryBookNovelBasic> _storyBookNovelBasicList;

	private StoryBookRelationshipsBasic _storyBookRelationshipsBasic;

	/// <summary>
	/// Keyed by page number. Each list holds up to two objects, art then text. Pages are added on
	/// demand and removed only in OnDisable.
	/// </summary>
	private Dictionary<int, List<GameObject>> _dictionaryWebNovel = new Dictionary<int, List<GameObject>>();

	private int _page = 1;

	private enum StoryWindowType
	{
		SWT_WEBNOVEL = 0,
		SWT_RELATIONSHIPS,
	}

	private enum WebNovelObjectType
	{
		WNOT_ART = 0,
		WNOT_TEXT,
	}

	private void OnDisable()
	{
		_page = 1;

		foreach (KeyValuePair<int, List<GameObject>> _key in _dictionaryWebNovel)
		{
			for (int i = 0, _count = _key.Value.Count; i < _count; i++)
			{
				Destroy(_key.Value[i]);
			}
		}

		if (_storyBookNovelBasicList != null)
		{
			_storyBookNovelBasicList.Clear();
		}

		_storyBookRelationshipsBasic = null;
		if (_dictionaryWebNovel != null)
		{
			_dictionaryWebNovel.Clear();
		}
	}

	private void SetStoryRelationships(StoryBookRelationshipsBasic storyBookRelationshipsBasic)
	{
		_page = 1;

		_storyBookRelationshipsBasic = storyBookRelationshipsBasic;
		if (_storyBookRelationshipsBasic != null)
		{
			SetRelationshipsObject();
		}

		_labelPage.text = string.Empty;

		_objectNextPage.SetActive(false);
		_objectPrevPage.SetActive(false);

		// The relationship objects were just added under key 1, which is _page, so this shows
		// them.
		if (_dictionaryWebNovel.ContainsKey(_page))
		{
			for (int i = 0, _count = _dictionaryWebNovel[_page].Count; i < _count; i++)
			{
				_dictionaryWebNovel[_page][i].SetActive(true);
			}
		}

		if (_objectScrollPanel)
		{
			_objectScrollPanel.SendMessage("Init");
		}
	}

	private void SetStoryBookNovel(List<StoryBookNovelBasic> storyBookNovelBasicList)
	{
		_page = 1;

		_storyBookNovelBasicList = storyBookNovelBasicList;

		// Only page 1 is built here. Later pages are built when they are first viewed.
		if (_storyBookNovelBasicList.Count > 0)
		{
			SetDictionaryNovelobject();
		}

		if (_dictionaryWebNovel.ContainsKey(_page))
		{
			for (int i = 0, _count = _dictionaryWebNovel[_page].Count; i < _count; i++)
			{
				_dictionaryWebNovel[_page][i].SetActive(true);
			}
		}

		// Mathf.Max keeps the total at least 1 in the label.
		_labelPage.text = string.Format("{0} / {1}", _page, Mathf.Max(1, _storyBookNovelBasicList.Count));

		_objectNextPage.SetActive(true);
		_objectPrevPage.SetActive(true);

		// A one-page novel hides both arrows and the page text. Otherwise the reader starts on
		// page 1 with only "next" enabled.
		if (_storyBookNovelBasicList.Count == _page)
		{
			_objectNextPage.SetActive(false);
			_objectPrevPage.SetActive(false);

			_labelPage.text = string.Empty;
		}
		else
		{
			_objectNextPage.SendMessage("SetButtonEnable", true);
			_objectPrevPage.SendMessage("SetButtonEnable", false);
		}

		if (_objectScrollPanel)
		{
			_objectScrollPanel.SendMessage("Init");
		}
	}

	public void OnClickNextPage()
	{
		_page++;
		SetPageView(_page);
	}

	public void OnClickPrevPage()
	{
		_page--;
		SetPageView(_page);
	}

	private void SetPageView(int page)
	{
		// Every cached page is hidden before the target page is shown.
		foreach (KeyValuePair<int, List<GameObject>> _key in _dictionaryWebNovel)
		{
			for (int i = 0, _count = _key.Value.Count; i < _count; i++)
			{
				_key.Value[i].SetActive(false);
			}
		}

		_objectNextPage.SendMessage("SetButtonEnable", true);
		_objectPrevPage.SendMessage("SetButtonEnable", true);

		// The local page is clamped to the range 1 to count, and the arrow at the matching end is
		// disabled. For example, with 3 pages, page 3 disables "next" and shows "3 / 3".
		if (page >= _storyBookNovelBasicList.Count)
		{
			page = _storyBookNovelBasicList.Count;
			_objectNextPage.SendMessage("SetButtonEnable", false);
		}

		if (page <= 1)
		{
			page = 1;
			_objectPrevPage.SendMessage("SetButtonEnable", false);
		}

		// Builds objects for the current _page if it is not cached yet.
		SetDictionaryNovelobject();

		if (_dictionaryWebNovel.ContainsKey(page))
		{
			for (int i = 0, _count = _dictionaryWebNovel[page].Count; i < _count; i++)
			{
				_dictionaryWebNovel[page][i].SetActive(true);
			}
		}

		_labelPage.text = string.Format("{0} / {1}", page, _storyBookNovelBasicList.Count);

		if (_objectScrollPanel)
		{
			_objectScrollPanel.SendMessage("Init");
		}
	}

	private void SetDictionaryNovelobject()
	{
		if (_dictionaryWebNovel.ContainsKey(_page))
		{
			return;
		}

		// Finds the novel entry whose _page matches the current page. If no entry matches, nothing
		// is cached, so a later visit tries again.
		StoryBookNovelBasic _novelBasic = _storyBookNovelBasicList.Find(r => r._page == _page);
		if (_novelBasic == null)
		{
			return;
		}

		List<GameObject> _gameObjectNovelList = new List<GameObject>();
		// The value "none" marks an empty slot. A page with both slots "none" still caches an
		// empty list.
		if(_novelBasic._prefab != "none")
		{
			_gameObjectNovelList.Add(GetNovelObject(WebNovelObjectType.WNOT_ART, _novelBasic._prefab));
		}
		if (_novelBasic._prefabMove != "none")
		{
			_gameObjectNovelList.Add(GetNovelObject(WebNovelObjectType.WNOT_TEXT, _novelBasic._prefabMove));
		}
		
		_dictionaryWebNovel.Add(_novelBasic._page, _gameObjectNovelList);
	}

	private void SetRelationshipsObject()
	{
		List<GameObject> _gameObjectNovelList = new List<GameObject>();
		if (_storyBookRelationshipsBasic._prefab != "none")
		{
			_gameObjectNovelList.Add(GetNovelObject(WebNovelObjectType.WNOT_ART, _storyBookRelationshipsBasic._prefab));
		}
		if (_storyBookRelationshipsBasic._prefabMove != "none")
		{
			_gameObjectNovelList.Add(GetNovelObject(WebNovelObjectType.WNOT_TEXT, _storyBookRelationshipsBasic._prefabMove));
		}

		// Dictionary.Add throws on an existing key, so this expects no entry for the current page.
		_dictionaryWebNovel.Add(_page, _gameObjectNovelList);
	}

	private GameObject GetNovelObject(WebNovelObjectType webNovelObjectType, string prefab)
	{
		GameObject _objectNovel = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, prefab);
		// Objects are created inactive. Pages are shown only through the page logic.
		_objectNovel.SetActive(false);

		Transform _tansformNovelObject = _objectNovel.transform;

		if (webNovelObjectType == StoryBookWindow.WebNovelObjectType.WNOT_ART)
		{
			_tansformNovelObject.parent = _objectWebNovelArt.transform;
		}

		if (webNovelObjectType == StoryBookWindow.WebNovelObjectType.WNOT_TEXT)
		{
			_tansformNovelObject.parent = _objectNovelText.transform;
		}

		// Resetting the scale and position places the object at its container's origin, whatever
		// its prefab values were.
		_tansformNovelObject.localScale = Vector3.one;
		_tansformNovelObject.localPosition = Vector3.zero;

		return _objectNovel;
	}
}
