using System.Xml.Serialization;

// 사운드 프리로드 할 데이터
// 스테이지 진입 사운드
public class PreLoadDataBasic  {	
	public int		_sceneLevelType;
	public string	_fileName;

	public PreLoadDataBasic() {
	}
}
