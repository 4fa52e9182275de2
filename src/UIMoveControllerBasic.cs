using UnityEngine;

/// <summary>
/// Plain data record naming a target window, a sub index, a tutorial code, a parent object and a
/// function to call.
/// </summary>
public class UIMoveControllerBasic 
{
	/// <summary>
	/// Campaign targets of a move, as UIMoveTargetWindowsType: the normal stage goes to the season 1
	/// battle window, the others to the season 2 one.
	/// </summary>
	public enum MoveWay
	{
		NORMAL_MODE = (int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_BATTLE,
		CAMPAIGN_MODE = (int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON2_BATTLE
	}

	public int _windowType;
	public int _windowSubIndex;
	public int _tutorialCode;
    public string _callfunction = string.Empty;
    public GameObject _objectPrent;
	
	// Constuctor
    public UIMoveControllerBasic(int _wt, int _wi = 0, int _tc = 0, GameObject _obj = null, string _fc = "")
	{
		_windowType = _wt;
		_windowSubIndex = _wi;
		_tutorialCode = _tc;
        _objectPrent = _obj;
        _callfunction = _fc;
	}
	
	public int GetTransWindowType()
	{
		return _windowType;
	}
}
