/*
 * Head-icon picker: lists every RefHeadIconList entry as a pooled SubWndIconItem and tracks the
 * chosen name as items report clicks. On confirm, it sends that name to MgrLogin.UpdateHeadIcon
 * and closes. The selection starts from the player's current RoleIcon each time the list is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndIcon : BaseWndSingleton<WndIcon, WndIconMono>
{
    private List<SubWndIconItem> itemList;

    /// <summary>
    /// Pending choice; confirming without clicking any item sends the current RoleIcon unchanged.
    /// </summary>
    private string iconName;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        itemList = new List<SubWndIconItem>();

        CommonFunction.SetButtonClick(mono.Btn_Close, obj => 
            {
                OnClose();
            });

        CommonFunction.SetButtonClick(mono.Btn_Confirm, OnConfirm);

    }

    public override void OnOpen()
    {
        base.OnOpen();

        SetIconList();
    }

    public override void OnClose()
    {
        base.OnClose();

    }

    public void SetIconList()
    {

        iconName = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleIcon;

        int rCount = BaseRefDataSingleton<RefHeadIconList>.Instance.refList.Count;
        int wCount = itemList.Count;

        // Same pooling as the other list windows: reuse up to the existing count, create the rest,
        // and hide leftovers.
        for (int i = 0; i < rCount; i++)
        {

            if (i > wCount - 1)
            {
                GameObject wnd = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Obj_Item.gameObject);

                SubWndIconItem item = new SubWndIconItem();
                item.Init(wnd);
                item.SetData(BaseRefDataSingleton<RefHeadIconList>.Instance.refList[i]);
                item.Show();

                itemList.Add(item);

            }
            else
            {
                itemList[i].SetData(BaseRefDataSingleton<RefHeadIconList>.Instance.refList[i]);
                itemList[i].Show();
            }

        }

        for (int i = rCount; i < wCount; i++)
        {
            itemList[i].Hide();
        }

    }

    public void OnSetSelect(string _iconName)
    {
        iconName = _iconName;

        // Only items whose name equals the new choice keep their check mark.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetToggle(_iconName);
        }

    }

    private void OnConfirm(GameObject obj)
    {

        BaseMgrSingleton<MgrLogin>.Instance.UpdateHeadIcon(iconName);
        OnClose();

    }


}
