/*
 * Help tooltip for the current world boss. It registers with BackButtonManager while enabled and
 * unregisters when disabled, and OnClose and OnClickClose both just deactivate it. SetInfo fills
 * the text and places the tooltip at a world position.
 */
using UnityEngine;

public class WorldBossLobbyHelpTooltip : MonoBehaviour 
{
	public GameObject _objectHelpText = null;

	public float _distance = 0.0f;

	private Transform _transform = null;

	private void Awake()
	{
		_transform = transform;
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	private void OnClose()
	{
		OnClickClose();
	}

	private void SetInfo(Vector3 _position)
	{
		WorldBossBasic _worldBossBasic 
			= WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
		// With no boss entry, neither the text nor the position changes.
		if(_worldBossBasic == null) {
			return;
		}

		_objectHelpText.SendMessage("SetText", _worldBossBasic._toolTipText);
		// The world position is set first and _distance is then added along local x, so the offset
		// is measured in the parent's space.
		_transform.position = _position;
		_transform.localPosition += new Vector3(_distance, 0f, 0f);
	}
}
