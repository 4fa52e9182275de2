/*
 * Describes one resource as an element: its type, three float values, localized texts and icon
 * names. The constructor fixes its element type to resources.
 */
using System.Xml.Serialization;

public class ResourcesBasic : ElementParent {
	/// <summary>
	/// Resource types by name; ST_ROLLING is the scout new-check resource.
	/// </summary>
	public enum ResourceType
	{
		/// <summary>
		/// Takes the integer value of ResourcesType.RT_SCOUT_NEW_CHECK, so it can be compared with
		/// _resourceType after a cast.
		/// </summary>
		ST_ROLLING = (int)ResourcesType.RT_SCOUT_NEW_CHECK
	}

	public int		_code;
	public int		_resourceType;
	public float	_magicValue1;
	public float	_magicValue2;
	public float	_magicValue3;
	public string	_name;
	public string	_nameNoneBB;
	public string	_help;
	public string	_purposeHelp;
	public string	_tooltipHelp;
	public int		_nameCode;
	public int		_helpCode;
	public int		_purposeHelpCode;
	public int		_tooltipHelpCode;
	public string	_imageBigIconUnder	= "none";
	public string	_imageBigIconUpper	= "none";
	public string	_imageBigIcon;
	public string	_imageSmallIcon;
	public string	_imageTypeTitle;
	public string	_acquireSound		= "none";
	public int		_resourcesShow;

	public ResourcesBasic() : base() {
		_elementType = ElementType.ET_RESOURCES;
	}
}
