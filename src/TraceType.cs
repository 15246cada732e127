/// <summary>
/// 追踪技能类型
/// </summary>
public enum TraceType
{
    TargetTrace = 0,
    BounceTrace,
}
