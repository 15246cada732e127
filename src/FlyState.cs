/// <summary>
/// 技能飞行状态
/// </summary>
public enum FlyState
{
    Normal,
    TraceTarget,
    GotoTarget,
    ReturnToPC,
}
