/*
 * Shows the people who liked a player as a paged grid of ten entries per page, with a total count,
 * page labels and a button to send a like. SetData keeps the full list and copies the first page
 * into pageList. The left and right buttons rebuild pageList from curPage, and SetPage draws it by
 * reusing pooled SubPlayerMainListItem views, each showing one liker's name and icon.
 */
using IO.Operations;
using System.Collections.Generic;

public class SubWndPlayerMainList : BaseSubWndItem<SubPlayerMainListMono>
{
    List<SubPlayerMainListItem> list;

    int curPage;
    List<LikeInfo> likeInfoList;
    List<LikeInfo> pageList;

    int maxPage;
    /// <summary>
    /// Page size: page p covers indices (p-1)*10 up to but not including p*10, capped at the list
    /// length.
    /// </summary>
    int MaxShowCount = 10;

    public override void Init(UnityEngine.GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        list = new List<SubPlayerMainListItem>();
        likeInfoList = new List<LikeInfo>();
        pageList = new List<LikeInfo>();

        CommonFunction.SetButtonClick(mono.Btn_Like, OnLikeClick);
        CommonFunction.SetObjActive(mono.Prefabs.gameObject, false);
        CommonFunction.SetButtonClick(mono.Btn_SendLike.gameObject, OnSendLikeClick);
        CommonFunction.SetButtonClick(mono.Btn_Left, LeftPage);
        CommonFunction.SetButtonClick(mono.Btn_Right, RightPage);
    }

    public override void Show()
    {
        base.Show();
        // The count comes from MgrLike for the user held by the main sub-window, not from the list
        // given to SetData.
        int count = BaseMgrSingleton<MgrLike>.Instance.GetLikeList(WndPlayer.Instance.wndMain.curUserInfo.Id).Count;
        CommonFunction.SetText(mono.Txt_LikeCount,count.ToString());
        CommonFunction.SetObjActive(mono.Obj_NoTips, count == 0);
    }

    public void SetData(List<LikeInfo> _list)
    {
        pageList.Clear();
        likeInfoList = _list;
        curPage = 1;
        int max = _list.Count > MaxShowCount ? MaxShowCount : _list.Count;
        for (int i = 0; i < max; i++)
        {
            pageList.Add(_list[i]);
        }

        SetPage(pageList);

        // For example, 23 likes give ceil(2.3) = 3 pages. An empty list gives 0, which the label
        // shows as 1 and which keeps RightPage from moving.
        maxPage = (int)System.Math.Ceiling((double)_list.Count / (double)MaxShowCount);
        CommonFunction.SetText(mono.Txt_CurPage, "1");
        CommonFunction.SetText(mono.Txt_MaxPage, maxPage == 0 ? "1" : maxPage.ToString());
    }

    void LeftPage(UnityEngine.GameObject obj)
    {
        // On the first page pageList is left as it is and simply drawn again.
        if (curPage > 1)
        {
            curPage--;
            pageList.Clear();
            // With 23 likes, page 3 runs from index 20 to 22 because the bound is capped at the
            // list length.
            int max = likeInfoList.Count > curPage * MaxShowCount ? curPage * MaxShowCount : likeInfoList.Count;
            for (int i = (curPage-1)* MaxShowCount; i < max; i++)
            {
                pageList.Add(likeInfoList[i]);
            }
        }

        SetPage(pageList);
        CommonFunction.SetText(mono.Txt_CurPage,curPage.ToString());

    }

    void RightPage(UnityEngine.GameObject obj)
    {
        if (curPage < maxPage)
        {
            curPage++;
            pageList.Clear();
            int max = likeInfoList.Count > curPage * MaxShowCount ? curPage * MaxShowCount : likeInfoList.Count;
            for (int i = (curPage-1)* MaxShowCount; i < max; i++)
            {
                pageList.Add(likeInfoList[i]);
            }
        }

        SetPage(pageList);
        CommonFunction.SetText(mono.Txt_CurPage, curPage.ToString());
    }

    void SetPage(List<LikeInfo> _pageList)
    {
        int showCount = _pageList.Count;
        int itemCount = list.Count;

        for (int i = 0; i < showCount; i++)
        {
            // When there are more entries than pooled views, a new view is created from the prefab
            // under the grid and added to the pool. Views are only ever hidden, never removed.
            if (i > itemCount - 1)
            {


                UnityEngine.GameObject obj = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Prefabs.gameObject);
                SubPlayerMainListItem item = new SubPlayerMainListItem();
                item.Init(obj);
                item.SetData(_pageList[i]);
                item.Show();
                list.Add(item);
            }
            else
            {
                list[i].Show();
                list[i].SetData(_pageList[i]);
            }
        }
        // Views past this page's count are hidden; for example, a last page of 3 hides views 3 to
        // 9.
        for (int j = showCount; j < itemCount; j++)
        {
            list[j].Hide();
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    void OnLikeClick(UnityEngine.GameObject obj)
    {
        this.Hide();
        WndPlayer.Instance.wndMain.Show();
    }

    void OnSendLikeClick(UnityEngine.GameObject obj)
    {
        BaseMgrSingleton<MgrLike>.Instance.SendLikeInfo(WndPlayer.Instance.wndMain.curUserInfo.Id);
    }
}

public class SubPlayerMainListItem : BaseSubWndItem<SubPlayerMainListItemMono>
{
    public override void Init(UnityEngine.GameObject _baseWnd)
    {
        base.Init(_baseWnd);
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Called on both new and reused views, so every visible field must be set here.
    /// </summary>
    public void SetData(LikeInfo info)
    {
        CommonFunction.SetText(mono.Txt_Name, info.RoleName);
        CommonFunction.SetIcon(mono.Img_Icon, info.RolerIcon);
    }

    public override void Hide()
    {
        base.Hide();
    }
}
