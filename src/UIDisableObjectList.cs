/*
 * Holds the scene's list of UI objects that hide together, plus one object that is toggled on its
 * own, behind a static instance found on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDisableObjectList : MonoBehaviour
{
    public List<GameObject> _objectDisableList;

    public GameObject _objectUnDisableList;

	private static UIDisableObjectList s_instance;
	public static UIDisableObjectList instance
	{
		get
		{
			// The first access searches the scene, and the result stays cached until this object
			// is destroyed or the application quits.
			if(null == s_instance)
			{
                s_instance = FindObjectOfType(typeof(UIDisableObjectList)) as UIDisableObjectList;
				if(null == s_instance)
				{
					GameUtil.Log("FindObjectManager Fail to Get");
				}
			}

			return s_instance;
		}
	}

    void OnDestroy()
    {
        s_instance = null;
    }

    void OnApplicationQuit()
    {
        s_instance = null;
    }

    public List<GameObject> GetDisableObjectList()
    {
        return _objectDisableList;
    }

    public void AddDisableObjectList ( GameObject _object )
    {
        // Duplicates are ignored, so a controller that is enabled repeatedly is listed only once.
        if (_objectDisableList.Contains ( _object ) == true )
            return;

        _objectDisableList.Add ( _object );
    }

    public void SetUnDisableObjectButtonActive(bool _bActive)
    {
        if ( _objectUnDisableList == null )
            return;
        _objectUnDisableList.SetActive(_bActive);
    }
}
