/// <summary>
/// 随机提示
/// </summary>
public class RefRandomTips
{
    /// <summary>
    /// 提示ID
    /// </summary>
    public int id;
    /// <summary>
    /// 提示文本
    /// </summary>
    public string Tips;
    /// <summary>
    /// 显示类型
    /// </summary>
    public RandomTipsShowType ShowType;
}
