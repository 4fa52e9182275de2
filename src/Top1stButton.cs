/*
 * A button that opens the first-place ranking window for one mode. SetTop1stButton stores the mode
 * and sets the title. The click handler finds the window by name, activates it and sends it the
 * stored mode through Set1stWindow.
 */
using UnityEngine;

public class Top1stButton : MonoBehaviour {
	public UILabel _labelTitle;
	
	private GameObject _objectTop1stWindow;
	/// <summary>
	/// Stays MAX until SetTop1stButton runs, so a click before that passes MAX on to the window.
	/// </summary>
	private TopRankingModeType _type = TopRankingModeType.MAX;
	
	private string _callWindoName = "Top1stRankingWindow - Modal";
	
	private void SetTop1stButton(TopRankingModeType _t)
	{
		_type = _t;
		
		switch(_type)
		{
		case TopRankingModeType.TRMT_RANK_DUEL:
			_labelTitle.text = LocalTextData.GetLocalText( 1968 );//듀얼 1위 견적
			break;
		case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
			_labelTitle.text = LocalTextData.GetLocalText( 1968 );//듀얼 1위 견적
			break;
		case TopRankingModeType.TRMT_RANK_GUILD_WAR:
			_labelTitle.text = LocalTextData.GetLocalText( 1974 );//길드전 1위 견적
			break;
		case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
			_labelTitle.text = LocalTextData.GetLocalText( 1979 );//아레나 1위 견적
			break;
		}
	}
	
	public void OnClickTop1stButton()
	{
		// The window is looked up once and cached. If the lookup fails, the click does nothing and
		// the next click tries again.
		if(_objectTop1stWindow == null)
		{
			_objectTop1stWindow = FindObjectManager.instance.GetObject( _callWindoName );
		}
		
		if(_objectTop1stWindow != null)
		{
			_objectTop1stWindow.SetActive( true );
			_objectTop1stWindow.SendMessage( "Set1stWindow" , _type );
		}
	}
}
