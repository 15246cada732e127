/*
 * Binds every window singleton to its scene object and tracks open windows as a stack, in which
 * only the top one stays active. Init must run first: it builds wndList and seeds it with the main
 * window. AddBaseWnd pushes a window and hides every window below it. DeleteBaseWnd removes a
 * window and reactivates whatever is now on top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MgrUi : BaseMgrSingleton<MgrUi>
{
    public List<BaseWnd> wndList;
    public int wndListOpenCount;

    public MgrUi()
    {
    }
    public void Init(WndMono _wndMono)
    {
        // The sub-window container is switched on before any window's OnInit runs.
        MgrMain.instance.wndMono.subTransObj.gameObject.SetActive(true);
        // A new list is created on each call, so calling Init again discards the earlier
        // open-window history.
        wndList = new List<BaseWnd>();
        // Each OnInit binds a window singleton to the GameObject of its matching mono in _wndMono.
        BaseWndSingleton<WndCommon, WndCommonMono>.Instance.OnInit(_wndMono.wndCommonMono.gameObject);
        BaseWndSingleton<WndMain, WndMainMono>.Instance.OnInit(_wndMono.wndMainMono.gameObject);//主界面
        BaseWndSingleton<WndHero, WndHeroMono>.Instance.OnInit(_wndMono.wndHeroMono.gameObject);//英雄
        BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnInit(_wndMono.wndSkillMono.gameObject);//技能
        BaseWndSingleton<WndSummon, WndSummonMono>.Instance.OnInit(_wndMono.wndSummonMono.gameObject);//抓娃娃
        BaseWndSingleton<WndChat, WndChatMono>.Instance.OnInit(_wndMono.wndChatMono.gameObject);//聊天
        BaseWndSingleton<WndMail, WndMailMono>.Instance.OnInit(_wndMono.wndMailMono.gameObject);//邮件
        BaseWndSingleton<WndMailDetail, WndMailDetailMono>.Instance.OnInit(_wndMono.wndMailDetailMono.gameObject);//邮件的详细
        BaseWndSingleton<WndRelation, WndRelationMono>.Instance.OnInit(_wndMono.wndRelationMono.gameObject);//好友
        BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.OnInit(_wndMono.wndPlayerMono.gameObject);//用户信息
        BaseWndSingleton<WndSetting, WndSettingMono>.Instance.OnInit(_wndMono.wndSettingMono.gameObject);//设置
        BaseWndSingleton<WndCommunity, WndCommunityMono>.Instance.OnInit(_wndMono.wndCommunityMono.gameObject);//社区
        BaseWndSingleton<WndEvent, WndEventMono>.Instance.OnInit(_wndMono.wndEventMono.gameObject);//活动
        BaseWndSingleton<WndInvite, WndInviteMono>.Instance.OnInit(_wndMono.wndInviteMono.gameObject);//邀请码
        BaseWndSingleton<WndTeam, WndTeamMono>.Instance.OnInit(_wndMono.wndTeamMono.gameObject);//组队
        BaseWndSingleton<WndSearch, WndSearchMono>.Instance.OnInit(_wndMono.wndSearchMono.gameObject);//搜索界面
        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.OnInit(_wndMono.wndHeroEditMono.gameObject);//英雄编辑界面
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.OnInit(_wndMono.wndSkillListMono.gameObject);//技能列表界面
        BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.OnInit(_wndMono.wndBattleEndMono.gameObject);//战斗结算界面
        BaseWndSingleton<WndBattleResult, WndBattleResultMono>.Instance.OnInit(_wndMono.wndBattleResultMono.gameObject);//战斗结算界面-结果
        BaseWndSingleton<WndRank, WndRankMono>.Instance.OnInit(_wndMono.wndRankMono.gameObject);//排行
        BaseWndSingleton<WndIcon, WndIconMono>.Instance.OnInit(_wndMono.wndIconMono.gameObject);//选择头像
        BaseWndSingleton<WndRoom, WndRoomMono>.Instance.OnInit(_wndMono.wndRoomMono.gameObject);//房间
        BaseWndSingleton<WndInfo, WndInfoMono>.Instance.OnInit(_wndMono.wndInfoMono.gameObject);
        BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.OnInit(_wndMono.wndRobotMatchMono.gameObject);//机器人对战界面
        BaseWndSingleton<SubWndHeroDetail, WndHeroDetailMono>.Instance.OnInit(_wndMono.wndHeroDetailMono.gameObject);//英雄详细界面
        BaseWndSingleton<SubWndSkillDetail, WndSkillDetailMono>.Instance.OnInit(_wndMono.wndSkillDetailMono.gameObject);//技能详细界面
        BaseWndSingleton<WndReConnect, WndReConnectMono>.Instance.OnInit(_wndMono.wndReConnectMono.gameObject);//断线重连界面
        BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.OnInit(_wndMono.wndDailyQuestMono.gameObject);//日常任务界面
        BaseWndSingleton<WndQuestTips, WndQuestTipsMono>.Instance.OnInit(_wndMono.wndQuestTipsMono.gameObject);//Tips界面
        BaseWndSingleton<WndHint, WndHintMono>.Instance.OnInit(_wndMono.wndHintMono.gameObject);//提示框界面
        BaseWndSingleton<WndReward, WndRewardMono>.Instance.OnInit(_wndMono.wndRewardMono.gameObject);
        BaseWndSingleton<WndItemDetail, WndItemDetailMono>.Instance.OnInit(_wndMono.wndItemDetailMono.gameObject);
        BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnInit(_wndMono.wndWaitMono.gameObject);
        BaseWndSingleton<WndFps, WndFpsMono>.Instance.OnInit(_wndMono.wndFpsMono.gameObject);
        BaseWndSingleton<WndLoading, WndLoadingMono>.Instance.OnInit(_wndMono.wndLoadingMono.gameObject);//Loading界面
        // Only the main window starts on the stack, so it is the one shown again once every pushed
        // window has been removed.
        wndList.Add(WndMain.Instance);
    }
    public void Clear()
    {
    }
    public void AddBaseWnd(BaseWnd _baseWnd)
    {
        // The count is taken before the add, so the loop hides only the earlier windows and never
        // the new one. Example: pushing Skill onto [Main, Hero] hides Main and Hero and leaves
        // Skill untouched.
        int count = wndList.Count;//添加前的数量
        wndList.Add(_baseWnd);
        for (int i = 0; i < count; i++)
        {
            wndList[i].wnd.SetActive(false);
        }
    }
    public void DeleteBaseWnd(BaseWnd _baseWnd)
    {
        // Remove drops only the first matching entry; if the window was not in the list, the
        // current top is still set active.
        wndList.Remove(_baseWnd);
        int lastIndex = wndList.Count - 1;
        // Example: deleting Skill from [Main, Hero, Skill] reactivates Hero; with an empty list
        // nothing is shown.
        if (lastIndex >= 0)
        {
            wndList[lastIndex].wnd.SetActive(true);
        }
    }
}
