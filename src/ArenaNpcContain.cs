/*
 * Fills the arena NPC's model and name from ArenaBattleInfoData and can turn the model 180
 * degrees. It puts help text in a speech label and can resize the speech background height to fit
 * the printed text.
 */
using UnityEngine;

public class ArenaNpcContain : MonoBehaviour
{
	public GameObject _objectNpc = null;
	public GameObject _objectNpcName = null;
	public UILabel _contentLabel = null;
	public UISprite _backGroundSprite = null;

	public bool _isRotate = false;

	public bool _isBackGroundSizeChange = true;

	private void SetNpc()
	{
		_objectNpc.SendMessage("SetNpc", ArenaBattleInfoData.Info._npcPrefab);
		_objectNpcName.SendMessage("SetText", ArenaBattleInfoData.Info._npcName);

		if ( _isRotate == true )
		{
			_objectNpc.SendMessage("SetRotate", new Vector3(0f, 180f, 0f));
		}
	}

	private void SetHelpText(string _helpText)
	{
		_contentLabel.text = _helpText;

		if ( _isBackGroundSizeChange == true )
		{
			SetSpeechBackGroundSize();
		}
	}

	private void SetSpeechBackGroundSize()
	{
		Vector2 _size;
		float _height;

		_size = _contentLabel.printedSize;
		// The height is the printed text height times the label's y scale, plus the top and bottom
		// borders, plus twice the gap between the label's downward offset and the top border,
		// minus 3. For example, height 40, scale 1, borders 10 and 10, and label y -15 give
		// 40+20+10-3 = 67.
		_height = _size.y * _contentLabel.transform.localScale.y;

		Vector4 _border;

		_border = _backGroundSprite.border;
		_height += (_border.y + _border.w + ((0f - _contentLabel.transform.localPosition.y) - _border.y) * 2f);
		_height += -3.0f;

		_backGroundSprite.height = Mathf.RoundToInt(_height);
	}
}
