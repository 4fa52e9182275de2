using UnityEngine;

/// <summary>
/// 스크롤 탭 버튼
/// </summary>
public class ScrollTabIndexButton : MonoBehaviour
{
	//부모 창
	public GameObject _objectParent = null;

	//탭 인덱스
	public int _scrollTabIndex = 0;
	
	//클릭 버튼
	public void OnClickButton()
	{
		// Does nothing when no parent is set.
		if (_objectParent == null)
		{
			return;
		}
		
		_objectParent.SendMessage("OnClickTabButton", _scrollTabIndex);
	}
}
