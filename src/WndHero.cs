/*
 * Hero list window: it highlights the toggle for the current type and fills a pooled grid of
 * SubWndHeroItem cards from the sorted hero list. sortList is public because the detail panel
 * indexes into it for its arrow buttons. While the window is open, it listens for
 * UIRefreshHeroInfo and rebuilds the list on each broadcast.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndHero : BaseWndSingleton<WndHero, WndHeroMono>
{

    private HeroToggleType _currType;    //  选择类型

    public List<RefHero> sortList;

    private List<SubWndHeroItem> list;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        mono.isALLWnd = false;

        list = new List<SubWndHeroItem>();

    }

    public override void OnOpen()
    {
        base.OnOpen();

        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshHeroInfo, RefreshInfo);
        SetHeroList();

    }

    public override void OnClose()
    {
        base.OnClose();
        // Paired with the registration in OnOpen, so the closed window no longer rebuilds on
        // refresh broadcasts.
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshHeroInfo);
    }



    private void SetHeroList()
    {

        for (int i = 0; i < mono.toggleList.Count; i++)
        {
            heroToggleInfo heroToggleInfo = mono.toggleList[i];

            if (heroToggleInfo == null || heroToggleInfo.Obj == null)
                continue;

            // Only the entry whose heroType equals _currType shows its highlight objects.
            if (heroToggleInfo.heroType == _currType)
            {
                CommonFunction.SetObjActive(heroToggleInfo.toggleObj, true);
                CommonFunction.SetObjActive(heroToggleInfo.toggleImg, true);
            }
            else
            {
                CommonFunction.SetObjActive(heroToggleInfo.toggleObj, false);
                CommonFunction.SetObjActive(heroToggleInfo.toggleImg, false);
            }


        }



        sortList = BaseRefDataSingleton<RefHeroList>.Instance.GetSortList(BaseMgrSingleton<MgrHero>.Instance.list);

        // Cards are pooled: existing ones are reused, new ones are created only past the current
        // count, and extra ones are hidden. For example, 8 cards for 5 heroes reuses 5 cards and
        // hides 3.
        int rcount = sortList.Count;
        int wcount = list.Count;
        for (int i = 0; i < rcount; i++)
        {
            if (i > wcount - 1)
            {
                GameObject wnd = CommonFunction.GetItemWnd(mono.grid.gameObject, mono.prefab.gameObject);

                SubWndHeroItem item = new SubWndHeroItem();
                item.Init(wnd);
                item.SetData(sortList[i], i);
                item.Show();

                list.Add(item);

            }
            else
            {
                list[i].Show();
                list[i].SetData(sortList[i],i);
            }
        }
        for (int i = rcount; i < wcount; i++)
        {
            list[i].Hide();
        }

    }

    private void RefreshInfo(params object[] _obj)
    {
        SetHeroList();
    }

}
