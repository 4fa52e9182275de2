/*
 * On each enable, this messages the object's own components to turn white and fade from opaque to
 * transparent.
 */
using UnityEngine;

public class TutorialPrefabActive : MonoBehaviour
{
	private void OnEnable ()
	{
		// Window In << Only In >>
		gameObject.SendMessage("SetColor", Color.white);
		gameObject.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1.0f, 1.0f, 1.0f, 1.0f) , 1.5f, new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.5f));
	}
}
