public class AuthAcctInfo
{
	public int id;
	// 账号
	public string acct;
	// 此账号（叉叉账号）在本机上登陆的次数
	public int logonCount;
	// 禁到什么时候
	public int ban;
	// 禁言到什么时候
	public int silent;
	// (服务器)现在是什么时候
	public int now;
	public string sign;
	public int pf;
	public string pd;
}
