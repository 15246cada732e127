using UnityEngine;


/// <summary>
/// 排位分层级
/// </summary>
[System.Serializable]
public class RefRank
{
    /// <summary>
    /// 排名id，用负一分隔[暂时不用，先放着]
    /// </summary>
    public int id;
    /// <summary>
    /// 初始排名值
    /// </summary>
    public int rank;
    /// <summary>
    /// 段位值
    /// </summary>
    public int levelRank;
    /// <summary>
    /// 胜利基础积分
    /// </summary>
    public int winScore;
    /// <summary>
    /// 失败基础扣分
    /// </summary>
    public int loseScore;
    /// <summary>
    /// 获取的初始星星数
    /// </summary>
    public int curStarCount;
    /// <summary>
    /// 最大星星数量
    /// </summary>
    public int starCount;
    /// <summary>
    /// 进入保护下级需要的排名分数，如果为0，意味当前等级最低等级且不需要保护分
    /// </summary>
    public int enableProtectScore;
    /// <summary>
    /// 更新保护分预期数值
    /// </summary>
    public int updateProtectScore;
    /// <summary>
    /// 胜利增加星数量
    /// </summary>
    public int addStarRank;
    /// <summary>
    /// 胜利减少星数量
    /// </summary>
    public int deletStarRank;
    /// <summary>
    /// 当前等级名称
    /// </summary>
    public string rankName;
    /// <summary>
    /// 排位Icon名字
    /// </summary>
    public string rankIconName;
    /// <summary>
    /// 排位描述
    /// </summary>
    public string rankDiscribe;
    /// <summary>
    /// 排名奖励，先预留着
    /// </summary>
    public string rankRewards;
    /// <summary>
    /// 排行榜描述，模仿釜底抽薪
    /// </summary>
    public string rankDes;


}
