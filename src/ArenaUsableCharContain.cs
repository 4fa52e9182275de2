/*
 * Shows the player's registered arena characters in a fixed grid of icon slots and opens the
 * selection window to change them. Awake creates one slot per allowed registered character.
 * SetData, also reached through UpdateData after a save, refills the slots, toggles the register
 * guide and asks the arena window to refresh its NPC text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArenaUsableCharContain : MonoBehaviour
{
	public int _maxWidth = 5;

	public Vector3 _startPos = Vector3.zero;

	public GameObject _objectArenaWindow;

	public GameObject _objectUsableCharSelectWindow;

	public GameObject _objectRegisterGuide;

	public float _gap = 0f;

	private List<GameObject> _usableCharIconList = new List<GameObject>();

	private List<CharInvenBasic> _usableCharList = new List<CharInvenBasic>();

	public void OnClickRegisterChar()
	{
		this._objectUsableCharSelectWindow.SetActive(true);
		this._objectUsableCharSelectWindow.SendMessage("SetEventTrigger", base.gameObject);
		this._objectUsableCharSelectWindow.SendMessage("SetData");
	}

	private void Awake()
	{
		int maxRegisterCharCount = ArenaBattleInfoData.Info._maxRegisterCharCount;
		// Slots are made once here, one per allowed registered character; SetCharIcon only refills
		// them.
		for (int i = 0; i < maxRegisterCharCount; i++)
		{
			GameObject iconObject = null;
			iconObject = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaUsableCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject);
			Transform iconTransform = iconObject.transform;
			iconTransform.parent = base.transform;
			iconTransform.localScale = Vector3.one;
			// Slots fill rows left to right with the same gap both ways: with _maxWidth 5, slot 7
			// sits in column 2, row 1, at x = 2*gap + start.x, y = -gap + start.y.
			iconTransform.localPosition = new Vector3((float)(i % this._maxWidth) * this._gap + this._startPos.x, (float)(-(float)(i / this._maxWidth)) * this._gap + this._startPos.y, 0f);
			iconObject.SendMessage("SetEmpty");
			this._usableCharIconList.Add(iconObject);
		}
	}

	private void UpdateData()
	{
		this.SetData();
	}

	private void SetData()
	{
		this.SetCharIcon();
		// The guide is shown whenever ArenaManager reports that matching is not yet possible.
		this.SetRegisterGuide(!ArenaManager.IsAbleMatching(false));
		this._objectArenaWindow.SendMessage("SetNpcText");
	}

	private void SetRegisterGuide(bool _isSet)
	{
		this._objectRegisterGuide.SetActive(_isSet);
	}

	private void SetCharIcon()
	{
		this._usableCharList.Clear();
		List<uint> usableCharList = ArenaManager.GetUsableCharList();
		for (int i = 0; i < usableCharList.Count; i++)
		{
			// Indices with no inventory entry are skipped, so fewer characters can be shown than
			// are saved.
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(usableCharList[i]);
			if (charInvenByIndex != null)
			{
				SortUtil.CharInvenCreteSortTotalScore(charInvenByIndex, CharSortType.CIST_STAR, null);
				this._usableCharList.Add(charInvenByIndex);
			}
		}
		// Each character first gets a star-based score; the comparer puts higher scores first.
		this._usableCharList.Sort(delegate(CharInvenBasic x, CharInvenBasic y)
		{
			long sortTotalScore = y.GetSortTotalScore();
			return sortTotalScore.CompareTo(x.GetSortTotalScore());
		});
		// Slots beyond the sorted list are reset to empty.
		for (int j = 0; j < this._usableCharIconList.Count; j++)
		{
			if (j < this._usableCharList.Count)
			{
				this._usableCharIconList[j].SendMessage("SetCharIcon", this._usableCharList[j]);
			}
			else
			{
				this._usableCharIconList[j].SendMessage("SetEmpty");
			}
		}
	}
}
