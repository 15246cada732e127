/*
 * Runs the relations window, with tabs for followed users, followers, the blacklist and a search
 * field. Each toggle's change is routed by its GameObject name to a tab type. That type loads a
 * list from MgrMyRelation and draws it into a pool of SubWndRelationItem rows. curWndType is
 * shared state: SetRelationList passes it to every row, so it must be set before a refresh.
 * Searching sends a request through MgrUser, and its callback hands the results to WndSearch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IO.Operations;

public class WndRelation : BaseWndSingleton<WndRelation, WndRelationMono>
{
    /// <summary>
    /// 当前列表类型
    /// </summary>
    private WndRelationType curWndType;
    /// <summary>
    /// 列表
    /// </summary>
    private List<SubWndRelationItem> list;

    /// <summary>
    /// 界面打开时的动画
    /// </summary>
    private Animator Anim;

    /// <summary>
    /// 构造函数
    /// </summary>
    public WndRelation()
    {

    }


    /// <summary>
    /// 界面初始化：非界面打开时调用的初始化
    /// </summary>
    /// <param name="_wnd">界面的节点对象</param>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        list = new List<SubWndRelationItem>();
        // The template row stays hidden; visible rows are clones made by GetItemWnd.
        CommonFunction.SetObjActive(mono.Obj_Item.gameObject, false);
        CommonFunction.SetButtonClick(mono.Btn_Back, (go) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.Btn_Search, OnSerch);
        foreach (Toggle tog in mono.toggleList)
        {
            // Each lambda captures its own toggle, so the handler can tell which tab fired by the
            // toggle's name.
            tog.onValueChanged.AddListener((isOn) =>
            {
                OnValueChanged(isOn, tog.gameObject);
            });
        }
        Anim = mono.gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// 界面打开时初始化信息 
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        SetInfo();
    }

    /// <summary>
    /// 界面关闭 
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// 播放打开动画
    /// </summary>
    public void PlayAnim()
    {
        Anim.Play("Open");
    }

    /// <summary>
    /// 设置界面基本信息
    /// </summary>
    public void SetInfo()
    {
        // A Unity Toggle raises onValueChanged only when its value changes. If the first tab is
        // already on, no event fires, so the type is set and the list refreshed explicitly here.
        mono.toggleList[0].isOn = true;
        mono.toggleList[1].isOn = false;
        mono.toggleList[2].isOn = false;
        curWndType = WndRelationType.FOLLOW;
        RefreshFollowList();
        CommonFunction.SetObjActive(mono.Obj_FollowerRedTog, BaseMgrSingleton<MgrMyRelation>.Instance.isNewFollower());
    }

    /// <summary>
    /// 选项改变
    /// </summary>
    /// <param name="_isOn"></param>
    /// <param name="_obj"></param>
    private void OnValueChanged(bool _isOn, GameObject _obj)
    {
        // Turning a tab off is ignored; only the tab being switched on does work, so one switch
        // does not trigger two refreshes.
        if (_isOn)
        {
            //播放按钮音效
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1);
            // The tab type is chosen by GameObject name. A name outside these four cases leaves
            // curWndType unchanged, but the panel and badge lines below still run.
            switch (_obj.name)
            {
                case "Tab_Follow":
                    curWndType = WndRelationType.FOLLOW;
                    RefreshFollowList();
                    break;
                case "Tab_Follower":
                    curWndType = WndRelationType.FOLLOWER;
                    RefreshFollowerList();
                    break;
                case "Tab_Blacklist":
                    curWndType = WndRelationType.BLACKLIST;
                    RefreshBlackList();
                    break;
                // The search tab loads no list; it only switches the search panel in and the
                // scroll view out, as the next two lines do.
                case "Tab_Search":
                    curWndType = WndRelationType.SEARCH;
                    break;
            }
            CommonFunction.SetObjActive(mono.Obj_PanelSearch, curWndType == WndRelationType.SEARCH);
            CommonFunction.SetObjActive(mono.Obj_PanelScrollview, curWndType != WndRelationType.SEARCH);
            CommonFunction.SetObjActive(mono.Obj_FollowerRedTog, BaseMgrSingleton<MgrMyRelation>.Instance.isNewFollower());
        }
    }



    /// <summary>
    /// 刷新关注列表信息
    /// </summary>
    private void RefreshFollowList()
    {
        List<RelationInfo> listInfo = BaseMgrSingleton<MgrMyRelation>.Instance.GetMyRelationByType(RelationType.Follow);
        SetRelationList(listInfo);
    }

    /// <summary>
    /// 刷新关注者列表
    /// </summary>
    private void RefreshFollowerList()
    {
        // The list is drawn before the read state is updated. This way the rows still show their
        // new-follower badges from isRead during this redraw.
        List<RelationInfo> listInfo = BaseMgrSingleton<MgrMyRelation>.Instance.GetOtherRelationByType(RelationType.Follow);
        //刷新Other的isRead属性，如果有改变则发送请求
        SetRelationList(listInfo);
        // Runs only while MgrMyRelation still reports a new follower. It updates the relations,
        // requests them again for the logged-in user's id, and clears the relation red dot on the
        // main window.
        if (BaseMgrSingleton<MgrMyRelation>.Instance.isNewFollower())
        {
            BaseMgrSingleton<MgrMyRelation>.Instance.UpdateRelations();
            BaseMgrSingleton<MgrMyRelation>.Instance.RequestRelations(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, ()=>{});
            BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogRelation(false);
        }
    }

    /// <summary>
    /// 刷新黑名单列表
    /// </summary>
    private void RefreshBlackList()
    {
        List<RelationInfo> listInfo = BaseMgrSingleton<MgrMyRelation>.Instance.GetMyRelationByType(RelationType.BlackList);
        SetRelationList(listInfo);
    }

    private void SetRelationList(List<RelationInfo> _relationlist)
    {
        int count = _relationlist.Count;
        int subCount = list.Count;

        for (int i = 0; i < count; i++)
        {
            // Pool growth: with 3 pooled rows and 5 entries, rows 0–2 are refilled and 2 new rows
            // are created. With 5 pooled rows and 2 entries, rows 2–4 are hidden. Rows are never
            // destroyed.
            if (i > subCount - 1)
            {
                GameObject wnd = CommonFunction.GetItemWnd(mono.Grid_Parent.gameObject, mono.Obj_Item.gameObject);
                SubWndRelationItem node = new SubWndRelationItem();
                node.Init(wnd);
                node.SetData(_relationlist[i], curWndType);
                node.Show();
                list.Add(node);
            }
            else
            {
                list[i].SetData(_relationlist[i], curWndType);
                list[i].Show();
            }
        }
        for (int i = count; i < subCount; i++)
        {
            list[i].Hide();
        }
    }

    private void OnSerch(GameObject obj)
    {
        if (mono.Ipt_Content == null)
        {
            DebugGame.LogError("Ipt_Content missing");
            return;
        }
        // An empty query shows a hint and sends no request.
        if (mono.Ipt_Content.text.Equals(string.Empty))
        {
            CommonFunction.ShowHit("NameCanNotNull");
            return;
        }
        // The text is sent as typed. WndSearch opens only from the callback, after MgrUser has
        // stored its result list.
        BaseMgrSingleton<MgrUser>.Instance.RequestUserInfo(mono.Ipt_Content.text, () =>
        {
            BaseWndSingleton<WndSearch, WndSearchMono>.Instance.ShowResult();
        });
    }


}
