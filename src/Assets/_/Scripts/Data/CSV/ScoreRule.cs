/// <summary>
/// 积分表 Map/scoreRule：第 n 行是一次消除 n 个的分数和第 n+1 次连消的倍数
/// </summary>
public class ScoreRule{

	[CSVColumnAttributer ("singlescore")]
	public int singlescore;
	[CSVColumnAttributer ("multiple")]
	public float multiple;
	//小鸡到达出口的分数
	[CSVColumnAttributer ("xiaoji")]
	public int xiaoji;
	//打开密码门的分数
	[CSVColumnAttributer ("password")]
	public int password;
}
