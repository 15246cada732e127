/// <summary>
/// 滑动控制（MgrInputController 留有此类型的字段，未使用）
/// </summary>
public class SliderControl
{
}
