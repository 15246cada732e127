/// <summary>
/// 调试输出颜色（名字写入 &lt;Color=...&gt;）
/// </summary>
public enum DebugColor
{
    Null,
    Blue,
    Cyan,
    Gray,
    Green,
    Yellow,
}
