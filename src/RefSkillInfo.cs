using UnityEngine;

[System.Serializable]
public class RefSkillInfo
{
    public int id;
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skillId;
    /// <summary>
    /// 技能数值 一个buf解析完成维一个数值
    /// </summary>
    public int skillValue;
    /// <summary>
    /// 技能百分比数值
    /// </summary>
    public float skillValueRate;
    /// <summary>
    /// 技能目标
    /// </summary>
    public int skillTarget;
    /// <summary>
    /// 技能点是否可以连续重复攻击相同目标  0或少于1.0默认为一次 1 为连续重复
    /// </summary>
    public int skillHitNum;
    /// <summary>
    /// 技能半径
    /// </summary>
    public float skillRange;
    /// <summary>
    /// 技能CD时间
    /// </summary>
    public float skillCDTimes;
    /// <summary>
    /// 技能销毁时间
    /// </summary>
    public float skillDestroyTimes;
    /// <summary>
    /// 技能动作延时
    /// </summary>
    public float skillAttackDelayTimes;
    /// <summary>
    /// 技能期间停止移动
    /// </summary>
    public bool skillDoNotMoveWhenAttack;
    /// <summary>
    /// 技能持续时间  如果不是范围内技能这个值无效 在一定时间内会周期技能范围内单位
    /// </summary>
    public float skillContinueTime;
    /// <summary>
    /// buff效果列表 一个技能能附带多个buff，bufffType:Value:Time[]BufffType:Value:Time
    /// </summary>
    public string skillBuffEffectList;
    /// <summary>
    /// buff效果值 可以不填  [0.1]代表10%
    /// </summary>
    public string skillBuffEffectValue;
    /// <summary>
    /// buff效果叠加次数 -1为永久直到加载后清除 0为没有buff
	///  比如：在持续技能是需要记录该值，但其他技能不需要
    /// </summary>
    public string skillBuffEffectCount;
    /// <summary>
    /// buff效果间隔  该逻辑暂时未判定 间隔时间见SkillBuffEffectDelayTimes
    /// </summary>
    public string skillBuffEffectInterval;
    /// <summary>
    /// buff效果持续时间可以叠加直到Count到达时间为结束
    /// </summary>
    public string skillBuffEffectTime;
    /// <summary>
    /// 技能动作等级
    /// </summary>
    public int skillAniNum;
	/// <summary>
	/// 技能刷新频率比如每多少秒刷新一次效果等等
	/// </summary>
	public float skillRefreshRate;
    /// <summary>
    /// 技能按钮类型：0-普通攻击，1-技能1，2-技能2
    /// </summary>
    public int skillButtonType;
}
