/*
 * Shows the guild war lobby's join, cancel, state or next-time panel to match the season and
 * weekly match state, and counts down the time left in a label. UpdateMatchingState hides all four
 * panels, picks one from the season time, global state, match type and the player's rank, and
 * starts one countdown coroutine. When a countdown runs out it asks GuildWarStateCheckManager to
 * check again, naming the lobby window as the receiver of the completion message. The join
 * button's enabled flag is cached so it is applied whenever the button is shown.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Label to update, prefix text, and the starting number of seconds for one countdown.
/// </summary>
public class StateRemainTextData
{
     public UILabel _label;
     public string _text;
     public int _remainSec;
     public StateRemainTextData(UILabel _uiLabel, string _uiText, int _sec)
     {
          _label = _uiLabel;
          _text = _uiText;
          _remainSec = _sec;
     }
}

public class GuildwarLobbyMatchingState : MonoBehaviour
{
     public GameObject _objectGuildBattleLobbyWindow;
     public GameObject _objectJoinButton;
     public GameObject _objectCancelButton;
     public GameObject _objectNextTime;
     public GameObject _objectState;
     public UILabel _labelRemainSecJoinButton;
     public UILabel _labelRemainSecClose;
     public UILabel _labelState;

	/// <summary>
	/// Last value from UpdateJoinButtonEnable, applied to the join button each time it is shown.
	/// </summary>
	private bool _joinButtonEnable;

	private void UpdateMatchingState()
	{
          // Stops any running countdown so only the one started below updates a label.
          StopAllCoroutines();
          GuildWarGlobalStateType _matchType1 = GuildWarManager.GetGuildWarGlobalStateType();
          
          _objectNextTime.SetActive(false);
          _objectCancelButton.SetActive(false);
          _objectJoinButton.SetActive(false);
          _objectState.SetActive(false);
          //시즌 Close상태 예외처리
          if((GameUtil.GetRemainDay(GuildWarManager.GetSeasonRemainSec()) <= 0))
          {
               // A season with no whole days left shows the close countdown using the season's
               // remaining seconds instead of the weekly state.
               int _nextTime = GuildWarManager.GetSeasonRemainSec();
               _objectNextTime.SetActive(true);

               SetNextTimeObject(
                    new StateRemainTextData(
                         _labelRemainSecClose,
                         string.Format("{0} ", LocalTextData.GetLocalText(2941)),
                         _nextTime)
               );
          }
          else
          {
               //주간전 상태별로 처리 처리 
               if (_matchType1 == GuildWarGlobalStateType.GWST_OPEN)
               {
                    switch (GuildWarManager.GetGuildWarMatchType())
                    {
                         case GuildWarMatchType.NONE:
                              // Only masters and sub masters get the join button; other members
                              // see the same countdown as plain state text.
                              if (IsMemberPermission())
                              {
                                   _objectJoinButton.SetActive(true);
                                   _objectJoinButton.SendMessage("SetButtonEnable", _joinButtonEnable);

                                   SetNextTimeObject(new StateRemainTextData(
                                                  _labelRemainSecJoinButton,
                                                  string.Format("{0} ", LocalTextData.GetLocalText(2937)),
                                                  GuildWarManager.GetGlobalTypeRemainSec())
                                                  );
                              }
                              else
                              {
                                   _objectState.SetActive(true);
                                   SetNextTimeObject(new StateRemainTextData(
                                                  _labelState,
                                                  string.Format("{0}\n{1} ", LocalTextData.GetLocalText(2948), LocalTextData.GetLocalText(2937)),
                                                  GuildWarManager.GetGlobalTypeRemainSec())
                                                  );
                              }
                              break;
                         case GuildWarMatchType.GWMT_SERCHING:
                              if (IsMemberPermission())
                              {
                                   _objectCancelButton.SetActive(true);
                              }
                              else
                              {
                                   _objectState.SetActive(true);
                                   _labelState.text = LocalTextData.GetLocalText(2949);
                              }
                              break;
                         // A made match shows none of the four panels.
                         case GuildWarMatchType.GWMT_MATCH:
                              break;
                    }
               }
               else
               {
                    // Any global state other than open shows the countdown to the next state
                    // change.
                    _objectNextTime.SetActive(true);
                    SetNextTimeObject(new StateRemainTextData(
                                   _labelRemainSecClose,
                                   string.Format("{0} ", LocalTextData.GetLocalText(2941)),
                                   GuildWarManager.GetGlobalTypeRemainSec())
                                   );
               }
          }
	}
     private bool IsMemberPermission()
     {
          GuildMemberPosition _position = GuildManager
               .GetGuildMyInfoPlayerPrefs()
               .GetMemberType();
          // Only master and sub master return true; every other position, waiting included,
          // returns false.
          switch(_position)
          {
               case GuildMemberPosition.GMP_MASTER:
               case GuildMemberPosition.GMP_SUB_MASTER:
                    return true;
          }
          return false;
     }
	//접속 시간 계산규칙 
	private void SetNextTimeObject(StateRemainTextData _data)
	{
          // Started by name so this string StopCoroutine can cancel a previous countdown before
          // the new one starts.
          StopCoroutine("CheckNextRemainSec");
          StartCoroutine("CheckNextRemainSec", _data);
		
	}

	private void UpdateJoinButtonEnable(bool _isEnable)
	{
		_joinButtonEnable = _isEnable;

		if(_objectJoinButton.activeInHierarchy)
		{
			_objectJoinButton.SendMessage("SetButtonEnable", _joinButtonEnable);
		}
	}

    #region CoroutineWork
	IEnumerator CheckNextRemainSec(StateRemainTextData _data)
	{
          // Each tick rebuilds the label from the prefix: hours and minutes when hours remain,
          // else minutes and seconds, else seconds only.
          StringBuilder _sb = new StringBuilder();
          int _sec = _data._remainSec;
          int _hour = 0;
          int _min = 0;
          string _text = _data._text;
          while (true)
          {
               _sb.Length = 0;
               _sb.Append(_text);

               _hour = GameUtil.GetRemainHour(_sec);
               _min = GameUtil.GetRemainMin(_sec);
               int _remainSec = GameUtil.GetRemainSec(_sec);
               if (_hour > 0)
               {
                    _sb.Append(_hour).Append(LocalTextData.GetLocalText(10));
                    _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
               }
               else if (_min > 0)
               {
                    _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
                    _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
               }
               else
               {
                    _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
               }
               _data._label.text = _sb.ToString();
               // The count drops after the wait, so a countdown started at 1 shows once, then
               // reaches 0 and triggers the check; one started at 0 also shows once and triggers
               // at -1.
               yield return new WaitForSeconds(1.0f);
               _sec--;
               if (_sec <= 0)
               {
                    CheckStartGuildWarDateInfo();
                    yield break;
               }
          }
	}
     #endregion

     private void CheckStartGuildWarDateInfo()
     {
          // Registers the lobby window so it gets OnCompleteGlobalStateCheckProcess when the
          // shared check completes.
          GuildWarStateCheckManager.Instance.CheckStartGuildWarDateInfo(_objectGuildBattleLobbyWindow);
     }
}
