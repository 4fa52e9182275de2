/*
 * Fills one row of the character point detail list from a point record: icon, name, default, play
 * and total points. The top character is highlighted by text colour, a focus frame and a
 * background whose sprite comes from the boss type record. SetBattleReadyPlayPoint is sent after
 * SetData to replace the play points with a dash before the battle starts.
 */
using UnityEngine;

public class WorldBossCharPointDetailItem : MonoBehaviour
{
	public GameObject _objectCharIcon;
	public GameObject _objectCharName;
	public GameObject _objectDefaultPoint;
	public GameObject _objectPlayPoint;
	public GameObject _objectTotalPoint;
	public GameObject _objectFocus;
	public GameObject _objectTopTotalPointBg;

	public Color _topPointTextColor = Color.white;
	public Color _defaultPointTextColor = Color.gray;

	private void SetData(WorldBossCharPointData _data)
	{
		_objectCharIcon.SendMessage("ChangeSpriteByPath", _data._battleCharData.GetCharDesignBasic()._uiIconImageName);
		_objectCharName.SendMessage("SetText", _data._battleCharData.GetChar()._name);
		_objectDefaultPoint.SendMessage("SetText", _data.DefaultPoint.ToString());
		_objectPlayPoint.SendMessage("SetText", _data.PlayPoint.ToString());
		_objectTotalPoint.SendMessage("SetText", _data.GetTotalPoint().ToString());
		// The IsTopChar flag picks _topPointTextColor or _defaultPointTextColor, and the same flag
		// drives the focus and background objects below.
		_objectTotalPoint.SendMessage("SetTextColor", (_data.IsTopChar == true) ? _topPointTextColor : _defaultPointTextColor);
		
		_objectFocus.SetActive(_data.IsTopChar);
        _objectTopTotalPointBg.SetActive(_data.IsTopChar);

		if (_data.IsTopChar == true)
		{
			// If the boss record or its type record is missing, the highlighted background stays
			// active with whatever sprite it already had.
			WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
			if (worldBossBasic == null)
			{
				return;
			}

			WorldBossTypeBasic worldBossType = WorldBossData.GetWorldBossTypeBasic(worldBossBasic._bossType);
			if (worldBossType != null)
			{
				_objectTopTotalPointBg.SendMessage("ChangeSpriteByPath", worldBossType._charBestTotalPointBgImage);
			}
		}	
	}

	private void SetBattleReadyPlayPoint()
	{
		_objectPlayPoint.SendMessage("SetText", "-");
	}

}
