/*
 * Asks the server to enter the given channel. On success it stores the returned channel index,
 * address, port and channel count in ChannelManager. On codes 1 and 2 it shows the no-channel or
 * full-channel notice instead.
 */
using System;

public class EnterChannelRequest : WebRequestBasic
{
    private int _channel;

    public EnterChannelRequest(int _channelIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("enterChannel", _onDelegate)
    {
        this._channel = _channelIndex;
        base._requestJson.AddField("channel", this._channel.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (_returnCode)
        {
            case 0:
                // int.Parse throws on a null or non-numeric value, where Convert.ToInt32 would
                // return 0 for null.
                ChannelManager.instance.SetChannelInfo(int.Parse(base.GetJsonToString(_json, "channel_index")), 
                                                       base.GetJsonToString(_json, "channel_ip"), int.Parse(base.GetJsonToString(_json, "channel_port")),
                                                       int.Parse(base.GetJsonToString(_json, "max_channel")));
                break;

            case 1:
                // Codes 1 and 2 return without RequestComplete, so the notice is the only
                // reaction.
                ChannelManager.instance.SetNotiNoneChannel();
                return _returnCode;

            case 2:
                ChannelManager.instance.SetNotiFullChannel();
                return _returnCode;

            default:
                return base.RequestComplete(_returnCode);
        }
        return base.RequestComplete(_returnCode);
    }
}
