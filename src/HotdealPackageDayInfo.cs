using UnityEngine;

/// <summary>
/// Holds no behaviour; both the Unity callbacks are empty.
/// </summary>
public class HotdealPackageDayInfo : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
