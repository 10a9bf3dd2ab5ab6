/// <summary>
/// 登录服下发的服务器状态(ServerInfo.Status)中的新服, 排在eSERVER_STATUS的维护/空闲/繁忙/爆满之后
/// </summary>
public enum TRANSFSERVERSTATUS
{
    TS_NEW = 4,
}
