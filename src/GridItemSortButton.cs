/*
 * Drives one sort button. On enable it sizes its background sprite and box collider, then one
 * frame later sends Sort to its own object. A click reports _sortTypeIndex to _objectEventTrigger.
 * The owner then calls SetSelectSortButton and SetSortDecending in that order, because the second
 * compares against the index the first stores.
 */
using UnityEngine;
using System.Collections;

public class GridItemSortButton : MonoBehaviour 
{
	// Inspector ................................................................
	public GameObject _objectEventTrigger	= null;
	public UISprite _spriteBasckground		= null;		// 배경 스프라이트
	public Vector2 _spriteSize				= new Vector2(0f,0f);	// 배경 스프라이트 크기
	public UILabel _labelTitle 				= null;			// 제목 라벨 컨트롤
	public string _selectSpriteName;				// 선택sprite 이름
	public string _unSelectSpriteName;
	public UISprite _buttonIcon					= null;		// 버튼아이콘 스프라이트
	public string _descendingIconName;				// 내림 아이콘 이름
	public string _unDescendingIconName;
	public Color _selectTop;		// 선택 라벨 컬러 설정
	public Color _selectBot;		// 선택 라벨 컬러 설정
	public Color _unSelectTop;
	public Color _unSelectBot;
	//---------------------------------------------------------------------------
	public int _sortTypeIndex = 0;					// 자기들 인덱스 값
	int _selectTypeIndex = 0;						// 선택 한
	bool _selectTypeDescending = true;				// 선택 한 타입 오름.내림차순 정렬
	
	BoxCollider _collider = null;

	//---------------------------------------------------------------------------
	void Awake()
	{
		// Cached here. OnEnable retries the lookup if this is still null.
		_collider = gameObject.GetComponent<BoxCollider>();
	}
	void OnEnable()
	{
		_spriteBasckground.width = (int)_spriteSize.x;
		_spriteBasckground.height = (int)_spriteSize.y;
		
		if(_collider == null)
		{
			_collider = gameObject.GetComponent<BoxCollider>();
		}
		if(_collider)
		{
			// The collider matches the sprite's pixel size, with depth 1, so the whole background
			// is clickable.
			_collider.size = new Vector3( _spriteBasckground.width, _spriteBasckground.height, 1);
		}
		
		StartCoroutine("DelaySortProcess");
	}
	/// <summary>
	/// Sort goes to every component on this object one frame after enable.
	/// </summary>
	IEnumerator DelaySortProcess()
	{
		yield return null;
		gameObject.SendMessage("Sort");
	}
	
	public void OnClickButton()
	{
		_objectEventTrigger.SendMessage("OnClickSortTypeButton", _sortTypeIndex);
	}
	
	
	void SetSelectSortButton( int _type)
	{
		_selectTypeIndex = _type;
		
		if(_sortTypeIndex == _selectTypeIndex)
		{
			_spriteBasckground.spriteName = _selectSpriteName;
			_labelTitle.gradientTop = _selectTop;
			_labelTitle.gradientBottom = _selectBot;
		}
		else
		{
			_spriteBasckground.spriteName = _unSelectSpriteName;
			_labelTitle.gradientTop = _unSelectTop;
			_labelTitle.gradientBottom = _unSelectBot;
		}
	}
	void SetSortDecending( bool _descending)
	{
		// Only the selected button keeps the passed direction. Every other button resets to
		// descending, so its icon shows the default.
		if(_sortTypeIndex != _selectTypeIndex)
		{
			// 재 클릭일 경우만 내림차순 다른 건 표시없음
			_selectTypeDescending = true;
		}
		else
		{
			_selectTypeDescending = _descending;
		}
		
		if(_buttonIcon != null)
		{
			// The ascending icon is used only when one is named and this button is ascending.
			// Otherwise the descending icon is used, and with neither name set the icon is hidden.
			if(string.IsNullOrEmpty(_unDescendingIconName) == false && _selectTypeDescending == false)
			{
				_buttonIcon.spriteName = _unDescendingIconName;
			}
			else if(string.IsNullOrEmpty(_descendingIconName) == false)
			{
				_buttonIcon.spriteName = _descendingIconName;
			}
			else
			{
				_buttonIcon.gameObject.SetActive(false);
			}
		}
		
		// Sent after the icon change so that components on this object re-sort.
		gameObject.SendMessage("Sort");
	}
}
