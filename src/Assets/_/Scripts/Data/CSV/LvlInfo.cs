/// <summary>
/// 关卡配置表 Map/LvlInfo(_boss)：每行一关
/// </summary>
public class LvlInfo{

	//棋盘的宽和高
	[CSVColumnAttributer ("SW")]
	public int SW;
	/// <summary>
	/// Each header name equals its field name, and CSVReader matches it exactly. A header renamed
	/// without its attribute leaves the field at zero or null.
	/// </summary>
	[CSVColumnAttributer ("SH")]
	public int SH;

	//六种颜色出现的概率，合计为 1
	[CSVColumnAttributer ("Red")]
	public float Red;
	[CSVColumnAttributer ("Orange")]
	public float Orange;
	[CSVColumnAttributer ("Yellow")]
	public float Yellow;
	[CSVColumnAttributer ("Green")]
	public float Green;
	[CSVColumnAttributer ("Cyan")]
	public float Cyan;
	[CSVColumnAttributer ("Blue")]
	public float Blue;

	//限制条件 0 时间 1 步数，用 | 分开；Condition 是对应的秒数或步数
	[CSVColumnAttributer ("limitCondition")]
	public string limitCondition;
	/// <summary>
	/// Condition stays a string so several |-separated values are kept as written for later
	/// splitting; an empty cell reads as "".
	/// </summary>
	[CSVColumnAttributer ("Condition")]
	public string Condition;

	//一二三星的分数
	[CSVColumnAttributer ("RequireIntegral")]
	public int RequireIntegral;
	[CSVColumnAttributer ("RequireIntegral2")]
	public int RequireIntegral2;
	[CSVColumnAttributer ("RequireIntegral3")]
	public int RequireIntegral3;

	//任务编号，用 | 分开
	[CSVColumnAttributer ("task")]
	public string task;

	//各个任务的数量
	[CSVColumnAttributer ("bingkuai")]
	public int bingkuai;
	[CSVColumnAttributer ("xiaoji_boy")]
	public int xiaoji_boy;
	[CSVColumnAttributer ("xiaoji_girl")]
	public int xiaoji_girl;
	/// <summary>
	/// Lowercase red through blue are columns separate from the uppercase probability columns
	/// above, because header matching is case-sensitive.
	/// </summary>
	[CSVColumnAttributer ("red")]
	public int red;
	[CSVColumnAttributer ("orange")]
	public int orange;
	[CSVColumnAttributer ("yellow")]
	public int yellow;
	[CSVColumnAttributer ("green")]
	public int green;
	[CSVColumnAttributer ("cyan")]
	public int cyan;
	[CSVColumnAttributer ("blue")]
	public int blue;
	[CSVColumnAttributer ("watu")]
	public int watu;

	//炸弹：数量|最多个数|倒计步数|每几步生成|每次生成个数
	[CSVColumnAttributer ("zhadan")]
	public string zhadan;
	//变色：最少颜色数|最多颜色数|每几步变一次|每次生成个数
	[CSVColumnAttributer ("bianse")]
	public string bianse;
	//小猫回家：要消除的颜色 1-6，用 | 分开，0 为任意颜色
	[CSVColumnAttributer ("rush")]
	public string rush;
	//boss：概率(101 必定)/元素编号)个数|元素编号)个数
	[CSVColumnAttributer ("boss")]
	public string boss;
}
