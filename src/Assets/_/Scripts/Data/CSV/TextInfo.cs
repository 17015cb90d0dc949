/// <summary>
/// 文字表 Text/textInfo：界面文字按行号取用
/// </summary>
public class TextInfo{

	[CSVColumnAttributer ("Chinese")]
	public string Chinese;
}
