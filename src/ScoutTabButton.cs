using UnityEngine;

/// <summary>
/// ex) 모병소 Hero, 일반 무기, 보물 상자, Up
/// </summary>
public class ScoutTabButton : MonoBehaviour
{
	//모병소 창
	public GameObject _objectScoutWindow = null;
	public GameObject _objectSelectLine = null;

	public UILabel _labelTitle = null;
	public UILabel _labelTitle2 = null;
	public UISprite _spriteIcon = null;
	public int _goodsTabIndex = 0;
	
	//클릭 버튼
	public void OnClickGoodsTab()
	{
		_objectScoutWindow.SendMessage("SelectGoodsTab", _goodsTabIndex);

		gameObject.SendMessage("OnClearNew");
	}

	//탭 버튼 애니
	private void SelectGoodsTabIndex(int _index)
	{		
		// Every button receives the selected index, and only the matching one shows its line.
		if (_goodsTabIndex != _index)
		{
			_objectSelectLine.SetActive(false);
		}
		else
		{
			_objectSelectLine.SetActive(true);
		}
	}

	//탭 제목
	private void SetTitleName(string _text)
	{
		_labelTitle.text = _text;
		_labelTitle2.text = _text;
	}

	//탭 아이콘
	private void SetTabIcon(string _iconName)
	{
		_spriteIcon.spriteName = _iconName;
	}

	//탭 번호
	private void SetTabIndex(int _index)
	{
		// Must match the value sent by ScoutShopWindow.SetTabButton for the highlight and click to
		// agree.
		_goodsTabIndex = _index;
	}
}
