namespace IO.Operations
{
    /// <summary>
    /// 聊天频道
    /// </summary>
    public enum SendType
    {
        World,
        Room,
        Invite,
    }
}
