/*
 * Shows the boss type's result score icon and the total points, and opens the point detail window
 * when clicked.
 */
using UnityEngine;

public class WorldBossResultPointIcon : MonoBehaviour 
{
	public GameObject _objectPointIcon;
	public GameObject _objectTotalPoint;
	public GameObject _objectWorldBossPointDetailWindow;

	public void OnClickPointDetailWindow()
	{
		if(_objectWorldBossPointDetailWindow != null)
		{
			_objectWorldBossPointDetailWindow.SetActive(true);
		}
	}

	private void SetIcon()
	{
		WorldBossBasic _basic = BattlePlayManager.GetWorldBossBasic();
		WorldBossTypeBasic _typeBasic = WorldBossData.GetWorldBossTypeBasic( _basic._bossType );

		if(_typeBasic != null)
		{
			_objectPointIcon.SendMessage("ChangeSpriteByPath", _typeBasic._resultScoreIconPath);
		}

		// The total is DefaultPoint plus PlayPoint; for example, 1000 and 250 show 1250.
		int _point = WorldBossManager.DefaultPoint + WorldBossManager.PlayPoint;

		_objectTotalPoint.SendMessage("SetText", _point.ToString());
	}
}
