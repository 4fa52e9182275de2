using UnityEngine;

/// <summary>
/// Plain data record naming a target window, a sub index, a tutorial code, a parent object and a
/// function to call.
/// </summary>
public class UIMoveControllerBasic 
{
	public int _windowType;
	public int _windowSubIndex;
	public int _tutorialCode;
    public string _callfunction = string.Empty;
    public GameObject _objectPrent;
	
	// Constuctor
    public UIMoveControllerBasic(int _wt, int _wi, int _tc, GameObject _obj, string _fc)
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
