using UnityEngine;

public static class tk2dSpriteManager
{
	// 특정 경로에 있는 sprite데이터를 가져온다
	public static tk2dSpriteCollectionData GetCollectionData(string _name, string _spriteName)
	{
		// local text 가 붙은 경우 atlas_tk2d 파일에 국가명을 더해준다
		if(_name.Contains("LocalText"))
		{
			_name += AppLocaleData.Data.LocalePath();
		}
		
		// The asset bundle is tried first; the "Atlas/name/name" path is only the fallback.
		GameObject _go = ResourceManager.Load(BundleType.Atlas_Tk2d, _name) as GameObject;
		if(_go)
			return GameUtil.GetSafeComponent<tk2dSpriteCollectionData>(_go);

		_go = GameUtil.LoadSpriteCollection("Atlas/" + _name + "/" + _name);
		if(_go )
			return GameUtil.GetSafeComponent<tk2dSpriteCollectionData>(_go);

		GameUtil.Log("null pointer GameObject : " + "Atlas/" + _name + "/" + _name + " : " + _spriteName);
		return null;
	}
	
	
}
