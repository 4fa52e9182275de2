// Stands in for the sign-in and billing calls of the publisher's SDK (PmangPlus): a plain stand-in
// that answers at once on this machine. Sign-in gives a local account; a purchase is always
// answered as cancelled (unpaid).
using System;

namespace PmangPlus.Unity
{
	/// <summary>
	/// Answers with the JSON messages that PlatformLoginCompleteData and PlatformPurchaseFailData
	/// read.
	/// </summary>
	public static class PmangPlusSdk
	{
		/// <summary>
		/// Signs in at once with a local account: the member id is the same on every run for this
		/// user on this machine, the access token is made anew each time. _regPath is the sign-in
		/// kind as the SDK names it ("FB", "GOOGLE", "GAMECENTER", "PLAYGAME"), echoed back.
		/// </summary>
		public static void Login(string _regPath, Action<string> _onComplete)
		{
			JSONObject _member = new JSONObject();
			_member.AddField("member_id", LocalMemberId());
			_member.AddField("reg_path", _regPath);
			_member.AddField("pushgroup", "00");

			JSONObject _value = new JSONObject();
			_value.AddField("access_token", "local-" + Guid.NewGuid().ToString("N"));
			_value.AddField("unreg_status", "NO");
			_value.AddField("member", _member);

			_onComplete(Message(_value, null));
		}

		/// <summary>
		/// Answers at once: cancelled by the user (result_code 20000, response_code 500), so nothing
		/// is paid.
		/// </summary>
		public static void Purchase(string _productId, Action<string> _onSuccess, Action<string> _onFail)
		{
			JSONObject _value = new JSONObject();
			_value.AddField("result_code", "20000");
			_value.AddField("result_msg", "User Cancel");
			_onFail(Message(_value, 500));
		}

		static string Message(JSONObject _value, int? _responseCode)
		{
			JSONObject _message = new JSONObject();
			_message.AddField("value", _value);
			if (_responseCode.HasValue)
				_message.AddField("response_code", _responseCode.Value);
			return _message.ToString();
		}

		/// <summary>
		/// A positive id made from the user and machine names (FNV-1a), so it is stable across runs.
		/// </summary>
		static long LocalMemberId()
		{
			uint _hash = 2166136261;
			foreach (char _char in Environment.UserName + "@" + Environment.MachineName)
			{
				_hash ^= _char;
				_hash *= 16777619;
			}
			return (_hash & 0x7FFFFFFF) + 1L;
		}
	}
}
