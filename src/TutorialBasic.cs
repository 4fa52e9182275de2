using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// One step of a tutorial: the speaker, the text ('$' stands for the player's id), an optional
/// prefab and the screen point the focus goes to.
/// </summary>
public class TutorialBasic
{
	public int _tutorialIndex;
	public string _npcIcon;
	public string _npcName;
	public string _helpScriptText;
	public string _prefabsName;
	public float _focusX;
	public float _focusY;

	[XmlIgnore]
	public Vector2 _vecFocusPostion
	{
		get { return new Vector2(_focusX, _focusY); }
	}
}
