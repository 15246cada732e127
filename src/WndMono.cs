using UnityEngine;

/// <summary>
/// 界面管理器，挂在Canvas上
/// </summary>
public class WndMono : MonoBehaviour
{
    /// <summary>
    /// 顶部panel
    /// </summary>
    public GameObject Top_Panel;

    /**********************************TopPanel**********************************/
    /// <summary>
    /// 主界面界面
    /// </summary>
    public WndMainMono wndMainMono;
    /// <summary>
    /// 英雄管理界面
    /// </summary>
    public WndHeroMono wndHeroMono;
    /// <summary>
    /// 全局界面
    /// </summary>
    public WndCommonMono wndCommonMono;
    /// <summary>
    /// 技能管理界面
    /// </summary>
    public WndSkillMono wndSkillMono;
    /// <summary>
    /// 英雄抽取界面
    /// </summary>
    public WndSummonMono wndSummonMono;
    /// <summary>
    /// 聊天界面
    /// </summary>
    public WndChatMono wndChatMono;
    /// <summary>
    /// 邮箱界面
    /// </summary>
    public WndMailMono wndMailMono;
    /// <summary>
    /// 邮件详细界面
    /// </summary>
    public WndMailDetailMono wndMailDetailMono;
    /// <summary>
    /// 好友界面
    /// </summary>
    public WndRelationMono wndRelationMono;
    /// <summary>
    /// 玩家信息界面
    /// </summary>
    public WndPlayerMono wndPlayerMono;
    /// <summary>
    /// 设置界面
    /// </summary>
    public WndSettingMono wndSettingMono;
    /// <summary>
    /// 社区界面
    /// </summary>
    public WndCommunityMono wndCommunityMono;
    /// <summary>
    /// 主界面活动界面菜单选择界面
    /// </summary>
    public WndEventMono wndEventMono;
    /// <summary>
    /// 邀请界面
    /// </summary>
    public WndInviteMono wndInviteMono;
    /// <summary>
    /// 队伍界面
    /// </summary>
    public WndTeamMono wndTeamMono;
    /// <summary>
    /// 是否自动开始搜索对局界面
    /// </summary>
    public WndSearchMono wndSearchMono;
    /// <summary>
    /// 英雄编辑界面
    /// </summary>
    public WndHeroEditMono wndHeroEditMono;
    /// <summary>
    /// 技能编辑界面
    /// </summary>
    public WndSkillListMono wndSkillListMono;
    /// <summary>
    /// 战斗结束界面
    /// </summary>
    public WndBattleEndMono wndBattleEndMono;
    /// <summary>
    /// 战斗结果界面
    /// </summary>
    public WndBattleResultMono wndBattleResultMono;
    /// <summary>
    /// 排行榜界面
    /// </summary>
    public WndRankMono wndRankMono;
    /// <summary>
    /// 头像切换界面
    /// </summary>
    public WndIconMono wndIconMono;
    /// <summary>
    /// 房间界面
    /// </summary>
    public WndRoomMono wndRoomMono;
    /// <summary>
    /// 详情界面
    /// </summary>
    public WndInfoMono wndInfoMono;
    /// <summary>
    /// 炸呀炸等待界面
    /// </summary>
    public WndRobotMatchMono wndRobotMatchMono;

    /**********************************MidPanel**********************************/
    /// <summary>
    /// 中部panel
    /// </summary>
    public GameObject Mid_Panel;
    /**********************************detail**********************************/
    /// <summary>
    /// 英雄详细信息
    /// </summary>
    public WndHeroDetailMono wndHeroDetailMono;
    /// <summary>
    /// 技能详细信息
    /// </summary>
    public WndSkillDetailMono wndSkillDetailMono;
    /// <summary>
    /// 任务界面
    /// </summary>
    public WndDailyQuestMono wndDailyQuestMono;
    /// <summary>
    ///自动任务完成提示信息
    /// </summary>
    public WndQuestTipsMono wndQuestTipsMono;
    /// <summary>
    ///【确定/取消】二次确认框
    /// </summary>
    public WndHintMono wndHintMono;
    /// <summary>
    ///翻牌奖励页面
    /// </summary>
    public WndRewardMono wndRewardMono;
    /// <summary>
    /// 道具详细信息
    /// </summary>
    public WndItemDetailMono wndItemDetailMono;
    /// <summary>
    ///重连界面
    /// </summary>
    public WndReConnectMono wndReConnectMono;
    /// <summary>
    ///等待界面
    /// </summary>
    public WndWaitMono wndWaitMono;
    /// <summary>
    ///FPS界面
    /// </summary>
    public WndFpsMono wndFpsMono;
    /// <summary>
    ///Loading界面
    /// </summary>
    public WndLoadingMono wndLoadingMono;

    public CanvasGroup subTransObj;
}
