/*
 * One entry of a select item box: type, code and count.
 */
using System.Xml.Serialization;

public class SelectItemBoxDataBasic  {	
	public int		_type;
	public int		_code;
	public int		_count;
	
	public SelectItemBoxDataBasic() {
	}
}
