/*
 * Switches the tk2dSprite on its GameObject in one of two ways. A path*name pair makes it load the
 * collection through tk2dSpriteManager. ChangeSpriteByName instead picks a sprite by name within
 * the current collection. The sprite component is looked up on first use and cached.
 */
using UnityEngine;

public class tk2dSpriteChanger : MonoBehaviour
{
	private string 				_spritePath;		// default sprite 경로
	private string 				_spriteName;		// default sprite 이름
	private tk2dSprite			_tk2dSprite;

	void Start()
	{
		// At Start, _spriteName is still null unless CreateSprite has already run, so this returns
		// early in that case.
		ChangeSprite();
	}

	private void LinkTk2dSprite()
	{
		if(null != _tk2dSprite)
			return;

		_tk2dSprite = GameUtil.GetSafeComponent<tk2dSprite>(gameObject);
	}

	private void CreateSprite(string _path)
	{
		// Only the first two '*'-separated parts are used. For example, "UI*Icon*x" gives path UI
		// and name Icon.
		string[] _words = _path.Split('*');
		if(2 <= _words.Length)
		{
			_spritePath		= _words[0];
			_spriteName		= _words[1];

			ChangeSprite ();
		}
		else
		{
			GameUtil.Log("tk2dSpriteChanger SetSprite _words : " + _words.Length);
		}
	}

	// 스프라이트를 변경 시킨다 - 스프라이트 경로와 이름을 입력해줘야 함
	private void ChangeSprite()
	{
		LinkTk2dSprite();

		if(null == _spriteName)
			return;

		// Component.name is the GameObject's name, so the requested sprite name is compared with
		// the object's name, not with the current sprite.
		if(_tk2dSprite.name != _spriteName)
		{
			if(string.Empty == _spriteName)
			{
				GameUtil.Log("tk2dSpriteChanger ChangeSprite null sprite Name : " + gameObject.name);
			}
			else
			{
				tk2dSpriteCollectionData _sprite = tk2dSpriteManager.GetCollectionData(_spritePath, _spriteName);
				if(null == _sprite)
					return;

				_tk2dSprite.SetSprite(_sprite, _spriteName);
			}
		}
		else
		{
			GameUtil.Log("tk2dSpriteChanger ChangeSprite already sprite : " + _spriteName);
		}
	}

	private void ChangeSpriteByName(string _name)
	{
		LinkTk2dSprite();

		_tk2dSprite.SetSprite(_name);
	}
}
