/// <summary>
/// 登录方式
/// </summary>
public enum SmartUserOperTypes
{
    UDID = 2,
}
