/*
 * Draws one character's point badge: point text, icon, a top-scorer background, a death marker, a
 * turn marker with its count, and a union attack icon. Awake instantiates the boss type's
 * background prefab once. SetDefaultData and SetPlayData both store the point record and differ
 * only in showing default points or the total. SetUnionCheck reads the stored record, so one of
 * those setters must run before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossCharPointItem : MonoBehaviour 
{
	public GameObject _objectPoint;
	public GameObject _objectCharIcon;
	public GameObject _objectTurn;
	public GameObject _objectTurnCount;
	public GameObject _objectUnionAttackIcon;

	public GameObject _objectDieIcon;

	public Transform _transformTopPointBg;

	private GameObject _objectBgPrefab;

	private WorldBossCharPointData _charPointData;

	public Color _topPointTextColor = Color.white;
	public Color _defaultPointTextColor = Color.gray;

	private void Awake()
	{
		CreateBgPrefab();
	}

	private void SetDefaultData(WorldBossCharPointData _data)
	{
		_charPointData = _data;
		SetData(_data.DefaultPoint);
	}

	private void SetPlayData(WorldBossCharPointData _data)
	{
		_charPointData = _data;
		SetData(_data.GetTotalPoint());
	}

	private void SetData(int _point)
	{
		_objectPoint.SendMessage("SetText", _point.ToString());
		_objectPoint.SendMessage("SetTextColor", (_charPointData.IsTopChar == true) ? _topPointTextColor : _defaultPointTextColor);
		
		_objectCharIcon.SendMessage("ChangeSpriteByPath", _charPointData._battleCharData.GetCharDesignBasic()._uiIconImageName);

		// When the boss type names no background prefab, none exists, and only the text colour
		// marks the top character.
		if (_objectBgPrefab != null)
		{
			_objectBgPrefab.SetActive(_charPointData.IsTopChar);
		}

		_objectDieIcon.SetActive(_charPointData._battleCharData.IsDie());
	}

	private void CreateBgPrefab()
	{
		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null )
		{
			return;
		}

		WorldBossTypeBasic worldBossType = WorldBossData.GetWorldBossTypeBasic(worldBossBasic._bossType);
		if (worldBossType != null)
		{
			// An empty name or the literal "none" means this boss type has no background prefab.
			if (string.IsNullOrEmpty(worldBossType._charBestPlayPointBgPrefab) == true ||
				worldBossType._charBestPlayPointBgPrefab.CompareTo("none") == 0)
			{
				return;
			}

			_objectBgPrefab = Instantiate(Resources.Load("Prefabs/WorldBoss/" + worldBossType._charBestPlayPointBgPrefab, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			if (_objectBgPrefab == null)
			{
				return;
			}

			Transform tr = _objectBgPrefab.transform;
			tr.parent = _transformTopPointBg;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
			tr.localEulerAngles = Vector3.zero;
		}	
	}

	private void SetTurnChar(bool _turnChar)
	{
		_objectTurn.SetActive(_turnChar);
	}

	private void SetTurnCount(int _turn)
	{
		_objectTurnCount.SendMessage("SetText", _turn.ToString());
	}

	private void SetUnionCheck(int _currentPhase)
	{
		// The icon is hidden first, so it shows only when this phase's union check passes and a
		// union set exists.
		_objectUnionAttackIcon.SetActive(false);

		if (_charPointData._battleCharData == null)
		{
			return;
		}

		// 유니온 스킬 체크
		if (_charPointData._battleCharData.IsMeUnionSuccess(_currentPhase) == true)
		{
			List<CharDeckSetBasic> curUnionSetList = _charPointData._battleCharData.GetUnionSetList();
			// Only the first union set's image is shown, even if the character has several.
			if (curUnionSetList.Count > 0)
			{
				CharDeckSetBasic charDeckSetBasic = curUnionSetList[0];
				
				_objectUnionAttackIcon.SetActive(true);
				_objectUnionAttackIcon.SendMessage("ChangeSpriteByPath", charDeckSetBasic._imageName);
			}
		}
	}
}
