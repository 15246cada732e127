namespace IO.Operations
{
    /// <summary>
    /// 用户性别
    /// </summary>
    public enum UserSexType
    {
        Unknown,
        Man,
        Women,
    }
}
