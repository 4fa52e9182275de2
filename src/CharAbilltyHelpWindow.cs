/*
 * Shows at most one of two help windows, using the enum value as the array index. A value outside
 * 0–1 hides both, and so does disabling the component.
 */
using UnityEngine;

public class CharAbilltyHelpWindow : MonoBehaviour {

	const int HELP_WINDOW_COUNT = 2;

	public GameObject[] _objectHelpWindow = new GameObject[ HELP_WINDOW_COUNT ];

	void OnDisable() {
		for (int i = 0; i < HELP_WINDOW_COUNT; i++) {
			_objectHelpWindow[i].SetActive( false );
		}
	}
	void OnSelectHelpType( CharAbilltyHelpWindowType _type ) {
		for (int i = 0; i < HELP_WINDOW_COUNT; i++) {
			if ((int)_type == i) {
				_objectHelpWindow[i].SetActive( true );
			}
			else {
				_objectHelpWindow[i].SetActive( false );
			}
		}
	}
}
