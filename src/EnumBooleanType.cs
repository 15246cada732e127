/// <summary>
/// 本地存储的开关值（PlayerPrefs 存 1/0）
/// </summary>
public enum EnumBooleanType
{
    EBOOLEANTYPE_FALSE = 0,
    EBOOLEANTYPE_TRUE = 1,
}
