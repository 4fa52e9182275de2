using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's deck set-up from the lobby: the duel window's deck setting on the lobby's deck batch (saved short, it
/// asks first), a saved deck taken (a character of it refused a second cell), then saved as the duel deck and into
/// another saved-deck slot, by the screen's Save button; a hero then taken off is put back by its Revert button.
/// </summary>
public class DeckTests
{
	[Fact]
	public void TheDuelDeckSettingTakesASavedDeck_AndSavesItAsTheDuelDeckAndIntoAnotherSlot()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("PVPButton").SendMessage("OnClick");
			LobbyStart.Find<DuelManuButtonLink>().OnClick();
			DuelModeWindow _window = null;
			LobbyStart.RunUntil(() => (_window = UnityEngine.Object.FindObjectOfType<DuelModeWindow>()) != null && _window._objectDeckSettingButton.activeSelf);
			// The tutorial button opens the duel's lesson on the main screen, the duel deck's on the deck setting.
			Assert.Equal("Duels", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			_window.OnClickDeckSetting();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = UnityEngine.Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy);
			Assert.Equal("Duel deck", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			Assert.True(BattlePlayManager.IsDuelBattleSettingMode());
			// The duel deck of three, a hero taken off, saved short (the screen's Save button, on once the deck has changed) asks
			// first: its box's OK reads "Save"; its X keeps the deck unsaved.
			BattleReadyExtendMainButtons _buttons = _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>();
			Assert.True(_buttons._objectDuelDeckSave.activeInHierarchy && _buttons._objectDuelDeckRevert.activeInHierarchy);
			LobbyStart.CharList(_ready);
			LobbyStart.TakeOffFirstHero();
			LobbyStart.TapWhenOn(_buttons._objectDuelDeckSave);
			MessageBox _short = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _short.gameObject.activeInHierarchy);
			Assert.Equal("Save", LobbyStart.Text(_short._buttonOK));
			_short.OnX();
			LobbyStart.RunUntil(() => !_short.gameObject.activeInHierarchy);
			// A saved deck loads once the window's first second (real time) has passed.
			DateTime _opened = DateTime.Now;
			LobbyStart.RunUntil(() => (DateTime.Now - _opened).TotalSeconds > _ready._customDeckChangeLimitSeconds);
			_ready.OnMainButtonsByCustomBatchClick();
			BattleReadyExtendCustomBatchList _list = null;
			LobbyStart.RunUntil(() => (_list = UnityEngine.Object.FindObjectOfType<BattleReadyExtendCustomBatchList>()) != null && _list.GetComponentsInChildren<BatchIcon>().Length > 0);
			// The saved-deck list's first row's tap (its icon reports its place in the list).
			LobbyStart.TapIcon(_list, 0);
			Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			// Another copy of a deck's character put on the free cell: its check's sentence shows in the lobby's message box.
			List<BattleCharData> _deck = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList();
			CharInvenBasic _copy = CharInvenManager.GetAllInvenList().First(_c => _deck.Any(_d => _d.GetChar() != null && _d.GetBattleInvenIndex() != _c.GetIndex() && _d.GetChar().GetUniqueCode() == _c.GetUniqueCode())
				&& _deck.All(_d => _d.GetBattleInvenIndex() != _c.GetIndex()));
			MessageBox _box = LobbyStart.PlaceOnFreeCell(_ready, _copy.GetIndex());
			Assert.Equal("This character is already in the deck.", _box._labelMent.text);
			Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			_box.OnOk();

			LobbyStart.TapWhenOn(_buttons._objectDuelDeckSave);
			LobbyStart.RunUntil(() => _session.Requests("updateDuelDeckList").Count == 1);
			Assert.Contains("\"deck_list\":\"4*0*1*3*1*2*2*3*3*1*4*4*\"", _session.Requests("updateDuelDeckList")[0]);
			LobbyStart.RunUntil(() => CharDeckManager.GetDuelDeck()[0].GetInvenIndex() == 4);
			Assert.Equal(new uint[] { 4, 3, 0, 2, 1 }, CharDeckManager.GetDuelDeck().Take(5).Select(_c => _c.GetInvenIndex()));

			_ready.OnMainButtonsBySaveDeckClick();
			CustomDeckSaveWindow _save = LobbyStart.Find<CustomDeckSaveWindow>();
			Assert.Equal("Save deck (10/12 slots)", _save._labelTitle.text);
			_save.GetComponentsInChildren<CustomDeckSaveButton>()[1].OnSelectClick();
			LobbyStart.TapWhenOn(_save.GetComponentInChildren<CustomDeckSaveInventory>()._objectSaveButton);
			Assert.EndsWith("] The deck has been saved.", _box._labelMent.text);
			LobbyStart.RunUntil(() => _session.Requests("saveUserDeckList").Count == 1);
			Assert.Contains("\"no\":\"2\"", _session.Requests("saveUserDeckList")[0]);
			Assert.Equal("4*0*1*3*1*2*2*3*3*1*4*4*", CharDeckManager.GetCustomDeckBasicByKey(1).GetDeckListByString());

			// A hero taken off (the deck-out) is put back by the Revert button: the saved duel deck, unchanged.
			LobbyStart.CharList(_ready);
			LobbyStart.TakeOffFirstHero();
			Assert.Equal(3, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			LobbyStart.TapWhenOn(_buttons._objectDuelDeckRevert);
			Assert.Equal(new uint[] { 1, 2, 3, 4 }, BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().Where(_c => _c.GetChar() != null).Select(_c => _c.GetBattleInvenIndex()).OrderBy(_i => _i));
			Assert.False(CharDeckManager.IsDeckChange());
		}
	}

	/// <summary>The new-star duel window lays its deck on the batch's new-star duel map (the type it sends as its map).</summary>
	[Fact]
	public void TheNewStarDuelWindowShowsItsOwnMapOnTheDeckBatch()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("PVPButton").SendMessage("OnClick");
			LobbyStart.Find<NewStarDuelModeButtonLink>().OnClick();
			DeckBatchManager _batch = null;
			LobbyStart.RunUntil(() => (_batch = UnityEngine.Object.FindObjectOfType<DeckBatchManager>()) != null && _session.Requests("userNewStarDuelData").Count == 2);
			Assert.True(_batch._objectNewStarDuelMap.activeSelf);
			Assert.False(_batch._objectDuelMap.activeSelf);
			// Its deck changed in the deck setting (the deck-out), the way back to the main asks to save it: Yes and No.
			NewStarDuelWindow _window = LobbyStart.Find<NewStarDuelWindow>();
			_window.OnClickDeckSetting();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = UnityEngine.Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy);
			Assert.Equal("Duel deck", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			LobbyStart.CharList(_ready);
			LobbyStart.TakeOffFirstHero();
			_window.OnClickDuelMain();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("The deck has changed. Save it?", _box._labelMent.text);
			Assert.Equal(new[] { "Yes", "No" }, new[] { LobbyStart.Text(_box._buttonOK), LobbyStart.Text(_box._buttonX) });
		}
	}
}
