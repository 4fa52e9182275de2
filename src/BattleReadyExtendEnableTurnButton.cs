/*
 * Sets the arena turn button when it is enabled. On the user's turn it shows text 393 with the
 * collider enabled, using the end-turn look once the placed count reaches the turn maximum and a
 * placed/max counter otherwise. Off-turn it shows text 394 with the collider disabled, then sends
 * Sort.
 */
using UnityEngine;

public class BattleReadyExtendEnableTurnButton : MonoBehaviour {
	public Color _colorCurrentTop;
	public Color _colorCurrentBottom;
	public Color _colorEndTurnTop;
	public Color _colorEndTurnBottom;
	public Color _colorOtherTop;
	public Color _colorOtherBottom;
	public string _stringCurrentButton;
	public string _stringEndTurnButton;
	public UILabel _labelTitle;
	public UILabel _labelCurrentBatch;
	public UISprite _spriteBackground;

	void OnEnable() {
		ChangeArenaOwnerTurnAction();
	}

	void ChangeArenaOwnerTurnAction() {
		if (ArenaBattleManager.instance != null
			&& ArenaBattleManager.instance.IsMyTurn()
		) {
			int turnCharCnt = ArenaBattleManager.instance.GetStateTurnMaxCharCount();
			int nSelectCharCnt = ArenaBattleManager.instance.GetBattleCharNewBatchCountByOwner();

			// With a maximum of 3, placing 3 switches to the end-turn sprite and colours and
			// clears the counter; placing 1 shows "1/3".
			if (turnCharCnt == nSelectCharCnt) {
				_labelTitle.gradientTop = _colorEndTurnTop;
				_labelTitle.gradientBottom = _colorEndTurnBottom;
				_labelTitle.text = LocalTextData.GetLocalText(393);
				_spriteBackground.spriteName = _stringEndTurnButton;
				_labelCurrentBatch.text = string.Empty;
			} else {
				_labelTitle.gradientTop = _colorCurrentTop;
				_labelTitle.gradientBottom = _colorCurrentBottom;
				_labelTitle.text = LocalTextData.GetLocalText(393);
				_spriteBackground.spriteName = _stringCurrentButton;
				_labelCurrentBatch.text = nSelectCharCnt.ToString() + "/" + turnCharCnt.ToString();
			}

			gameObject.GetComponent<Collider>().enabled = true;
		} else {
			_labelTitle.gradientTop = _colorOtherTop;
			_labelTitle.gradientBottom = _colorOtherBottom;
			_labelTitle.text = LocalTextData.GetLocalText(394);
			_spriteBackground.spriteName = _stringCurrentButton;
			_labelCurrentBatch.text = string.Empty;

			gameObject.GetComponent<Collider>().enabled = false;
		}

		gameObject.SendMessage("Sort");
	}

	void OnButtonDisable() {
		// Only the collider is turned off; the labels and sprite stay as they are until the next
		// OnEnable.
		gameObject.GetComponent<Collider>().enabled = false;
	}

}
