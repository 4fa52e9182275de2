using UnityEngine;
using Xunit;

/// <summary>
/// The GameUtil rules the screens rest on: remaining-time parts, the int arguments of SendMessage,
/// big numbers and colours read from the tables.
/// </summary>
public class GameUtilTests
{
	/// <summary>
	/// Screens show days apart, then hours, minutes and seconds each within its unit.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 0, 0, 0)]
	[InlineData(59, 0, 0, 0, 59)]
	[InlineData(60, 0, 0, 1, 0)]
	[InlineData(3599, 0, 0, 59, 59)]
	[InlineData(3600, 0, 1, 0, 0)]
	[InlineData(3660, 0, 1, 1, 0)]
	[InlineData(86399, 0, 23, 59, 59)]
	[InlineData(86400, 1, 0, 0, 0)]
	[InlineData(90061, 1, 1, 1, 1)]
	public void RemainingSecondsSplitIntoDayHourMinSec(int _seconds, int _day, int _hour, int _min, int _sec)
	{
		Assert.Equal(new[] { _day, _hour, _min, _sec }, new[] { GameUtil.GetRemainDay(_seconds), GameUtil.GetRemainHour(_seconds),
			GameUtil.GetRemainMin(_seconds), GameUtil.GetRemainSec(_seconds) });
	}

	/// <summary>
	/// Callers pass numbers, bytes and enum values; the receivers of SendMessage take the plain number.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData((byte)8, 8)]
	[InlineData(PartyRaidInfoType.PRIT_HISTORY, (int)PartyRaidInfoType.PRIT_HISTORY)]
	[InlineData(ShopType.ST_SOULITEM, (int)ShopType.ST_SOULITEM)]
	public void ParseIntGivesTheNumberOfWhatCallersPass(object _value, int _expected)
	{
		Assert.Equal(_expected, GameUtil.ParseInt(_value));
	}

	[Theory]
	[InlineData(2, 2u)]
	[InlineData((uint)0, 0u)]
	[InlineData((byte)3, 3u)]
	public void ParseUIntGivesTheNumberOfWhatCallersPass(object _value, uint _expected)
	{
		Assert.Equal(_expected, GameUtil.ParseUInt(_value));
	}

	[Theory]
	[InlineData(0L, "0")]
	[InlineData(999L, "999")]
	[InlineData(1000L, "1,000")]
	[InlineData(1234567L, "1,234,567")]
	public void BigNumbersGetThousandsSeparators(long _value, string _expected)
	{
		Assert.Equal(_expected, GameUtil.GetBigNumberString(_value));
	}

	[Theory]
	[InlineData("1*0.5*0*0.25", 1f, 0.5f, 0f, 0.25f)]
	[InlineData("0*0.2*1", 0f, 0.2f, 1f, 1f)]
	public void ColourStringsReadAsRedGreenBlueAlpha(string _text, float _r, float _g, float _b, float _a)
	{
		Color _color = GameUtil.GetStringByColor(_text);
		Assert.Equal(new[] { _r, _g, _b, _a }, new[] { _color.r, _color.g, _color.b, _color.a });
	}

	/// <summary>
	/// The settings screen's version label ends in the build name, e.g. "Ver 1.2.3.Live".
	/// </summary>
	[Fact]
	public void LiveBuildIsNamedLiveInTheVersionLabel()
	{
		GameUtil.SetLiveExcute();
		Assert.Equal("Live", GameUtil.GetBuildServerName());
	}
}
