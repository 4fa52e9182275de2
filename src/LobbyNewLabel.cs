using UnityEngine;

/** @ingroup DGUI_CLASS
 * @class LobbyNewLabel
 * @brief Lobby New Label 
 * @~korean
 * Lobby New Label
 */
public class LobbyNewLabel : MonoBehaviour {
	/** Label One @~*/
	public UILabel _labelOne;
	
	/** Label Two @~*/
	public UILabel _labelTwo;

	/** ì«ì ì«ìì ë¦¬ @~korean
	 * @brief ì«ì ì«ìì ë¦¬ @~
	 * @param _number	ì«ì @~korean 	 */
	private void SetNumber(int _number) {
		// Values under 10 use _labelOne and larger ones use _labelTwo; only one label is visible.
		if(_number < 10) {
			_labelTwo.gameObject.SetActive(false);
			_labelOne.gameObject.SetActive(true);
			_labelOne.text = _number.ToString();
		}
		else {
			_labelOne.gameObject.SetActive(false);
			_labelTwo.gameObject.SetActive(true);
			_labelTwo.text = _number.ToString();
		}
	}
}
