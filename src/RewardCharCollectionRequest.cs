/*
 * Claims a character collection reward. The constructor sends the character's unique code and its
 * current reward state from CharInvenManager; on OK the state the server returns is stored and
 * logged, and every response entry with a "count" field is granted and shown in a reward popup.
 * Each known failure code shows a message box with its own local text, and every non-OK result
 * returns without RequestComplete.
 */
using UnityEngine;

public class RewardCharCollectionRequest : WebRequestBasic
{
	/// <summary>
	/// Kept so the OK branch updates the same character that was sent.
	/// </summary>
	private int _rewardCharUniqueCode;
	public RewardCharCollectionRequest(int _charUniqueCode, RequestCompleteDelegate _onDelegate)
		: base("rewardCharCollection", _onDelegate)
	{
		_rewardCharUniqueCode = _charUniqueCode;

		_requestJson.AddField("char_unique_code", _charUniqueCode.ToString());
		_requestJson.AddField("collection_state", CharInvenManager.GetCollectionCharRewardState(_charUniqueCode).ToString());
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));
		
		// Failure cases compare against RewardCharCollectionResult, a different enum from the one
		// UpdateCharCollectionRequest uses.
		switch (resultTemp)
		{
			case (int)RequestResult.RR_OK:
			{
				// The new state comes from the response rather than being computed locally.
				CharInvenManager.UpdateCollectionChar(_rewardCharUniqueCode, System.Convert.ToInt32(GetJsonToString(_json, "collection_state")));
				GameUtil.LogWarning("RewardCharCollectionRequest CharUnique : " + _rewardCharUniqueCode + " State : " + (CharDictionaryRewardState)System.Convert.ToInt32(GetJsonToString(_json, "collection_state")));

				for (int i = 0; i < _json.Count; ++i)
				{
					JSONObject jsonArray = _json[i];
					
					RandomGoodsBasic randomGoods = new RandomGoodsBasic();
					if (jsonArray.GetField("count") == null)	
						continue;
					
					uint userItemIndex = System.Convert.ToUInt32(GetJsonToString(jsonArray, "index"));
					randomGoods._type  = System.Convert.ToInt32(GetJsonToString(jsonArray, "type"));
					randomGoods._code  = System.Convert.ToInt32(GetJsonToString(jsonArray, "code"));
					randomGoods._count = System.Convert.ToInt32(GetJsonToString(jsonArray, "count"));		
					
					UserDataManager.AddUserItemByClient(userItemIndex, randomGoods._type, randomGoods._code, randomGoods._count, false);
					
					if (FindObjectManager.instance != null)
					{
						FindObjectManager.instance.SetRewardPopup(randomGoods, null);
					}
				}
			}
				break;

			case (int)RewardCharCollectionResult.CCR_XML_FIND:
			{
				ShowErrorMessageBox(694);
			}
				return resultTemp;

			case (int)RewardCharCollectionResult.CCR_NOT_CLEAR_QUEST:
			{
				ShowErrorMessageBox(695);
			}
				return resultTemp;

			case (int)RewardCharCollectionResult.CCR_ALREADY_REWARD:
			{
				ShowErrorMessageBox(697);
			}
				return resultTemp;

			case (int)RewardCharCollectionResult.CCR_NOT_REGISTER:
			{
				ShowErrorMessageBox(693);
			}
				return resultTemp;

			case (int)RewardCharCollectionResult.CCR_NOT_SUPPORT_COUNT:
			{
				ShowErrorMessageBox(699);
			}
				return resultTemp;

			// Unlisted failure codes also return, but without a message box.
			default:
				return resultTemp;
		}
		
		return RequestComplete(resultTemp);
	}

	/// <summary>
	/// Shows an OK-button message box with the given local text code, doing nothing when
	/// FindObjectManager has no instance.
	/// </summary>
	private void ShowErrorMessageBox(int _localTextCode)
	{
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetMessageBox(
				new MessageBoxData(LocalTextData.GetLocalText(_localTextCode), null, 
					MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, 
					string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
}
