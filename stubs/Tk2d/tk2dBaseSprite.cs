// Stands in for 2D Toolkit's tk2dBaseSprite (plain: keeps colour, collection and sprite name;
// draws nothing).
using UnityEngine;

/// <summary>
/// Common part of the 2D Toolkit sprites: a named sprite of a collection, tinted by color.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
	private Color _color = Color.white;
	private tk2dSpriteCollectionData _collection;
	private string _spriteName;

	public Color color { get { return _color; } set { _color = value; } }

	public tk2dSpriteCollectionData Collection { get { return _collection; } }

	/// <summary>
	/// Name of the sprite shown.
	/// </summary>
	public string spriteName { get { return _spriteName; } }

	/// <summary>
	/// Shows the named sprite of the given collection.
	/// </summary>
	public void SetSprite(tk2dSpriteCollectionData _newCollection, string _name)
	{
		_collection = _newCollection;
		_spriteName = _name;
	}

	/// <summary>
	/// Shows the named sprite of the current collection.
	/// </summary>
	public void SetSprite(string _name)
	{
		_spriteName = _name;
	}
}
