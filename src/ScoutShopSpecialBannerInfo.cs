/*
 * Plain data holder pairing a scout goods banner with four flags that drive its alarm icons and
 * whether the banner responds to clicks.
 */
using UnityEngine;


public class ScoutShopSpecialBannerInfo 
{
	public bool _isNew;
	public bool _isPopular;
	public bool _isDeadLine;
	public bool _isLiveEvent;
	public ScoutGoodsBannerBasic _scoutGoodsBannerBasic;

	public ScoutShopSpecialBannerInfo( bool _isNew, bool _isPopular, bool _isDeadLine, bool _isLiveEvent, ScoutGoodsBannerBasic _basic )
	{
		this._isNew = _isNew;
		this._isPopular = _isPopular;
		this._isDeadLine = _isDeadLine;
		this._isLiveEvent = _isLiveEvent;
		this._scoutGoodsBannerBasic = _basic;
	}
}
