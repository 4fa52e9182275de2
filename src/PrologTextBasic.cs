/// <summary>
/// One code-to-text pair read from the prologue text XML.
/// </summary>
public class PrologTextBasic  {	
	public int		_code;
	public string	_text;

	public PrologTextBasic() {
	}

}
