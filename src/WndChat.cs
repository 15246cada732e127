/*
 * Chat window with two tabs: world chat with an input box, and a team list of battle invites.
 * OnRefreshChatList routes each incoming message into one of three lists (own messages, others'
 * messages, invites), each capped at 10 rows. Once a list is full, its oldest row is recycled for
 * the new message. After each update, a timed callback sets the matching scrollbar to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class WndChat : BaseWndSingleton<WndChat, WndChatMono>
{
    /// <summary>
    /// Each list runs oldest first, and index 0 is the next row to recycle.
    /// </summary>
    private List<SubWndChatItem> MyChatList;
    private List<SubWndChatItem> OtherChatList;
    private List<SubWndChatItem> InviteChatList;



    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        MyChatList = new List<SubWndChatItem>();
        OtherChatList = new List<SubWndChatItem>();
        InviteChatList = new List<SubWndChatItem>();

        CommonFunction.SetButtonClick(mono.Btn_Back, OnBackClick);
        CommonFunction.SetButtonClick(mono.Btn_Chat, OnChatClick);

        foreach (Toggle tog in mono.Tog_List)
        {
            // Each listener passes its own toggle's GameObject, and that object's name selects the
            // tab.
            tog.onValueChanged.AddListener((bool isOn) => { OnValueChanged(isOn, tog.gameObject); });
        }
    }

    private void OnValueChanged(bool _isOn, GameObject _obj)
    {
        // Only switching a toggle on has any effect. "Tab_World" shows the chat list and the
        // input, "Tab_Team" shows the invite list and hides the input, and any other name changes
        // nothing.
        if (_isOn)
        {
            switch (_obj.name)
            {
                case "Tab_World":
                    CommonFunction.SetObjActive(mono.Obj_ChatScrollview, true);
                    CommonFunction.SetObjActive(mono.Obj_InviteScrollview, false);
                    CommonFunction.SetObjActive(mono.Obj_Input, true);
                    break;
                case "Tab_Team":
                    CommonFunction.SetObjActive(mono.Obj_ChatScrollview, false);
                    CommonFunction.SetObjActive(mono.Obj_InviteScrollview, true);
                    CommonFunction.SetObjActive(mono.Obj_Input, false);
                    break;
            }
        }

    }



    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {

        base.OnClose();

    }

    private void OnBackClick(GameObject go)
    {
        OnClose();
    }

    private void OnChatClick(GameObject go)
    {
        // Only an exactly empty string is refused with the ChatContentCannotNull hint, so
        // whitespace-only text is still sent. The input is cleared only after a send.
        if (!mono.Input_Chat.text.Equals(string.Empty))
        {
            BaseMgrSingleton<MgrChat>.Instance.SendChatInfo(mono.Input_Chat.text);
            mono.Input_Chat.text = string.Empty;
        }
        else
        {
            //显示
            CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("ChatContentCannotNull"));
        }
    }

    public void OnRefreshChatList(ChatInfo info)
    {
        GameObject go;



        if (info.sendType == IO.Operations.SendType.Invite)
        {
            // Below 10 rows, a new row is built from the left prefab under the invite parent. At
            // 10 rows, the oldest row is reset under the same parent, moved to the end of the list
            // and refilled, so an 11th invite replaces the first.
            if (InviteChatList.Count < 10)
            {
                SubWndChatItem tmpChatItem = new SubWndChatItem();

                go = CommonFunction.GetItemWnd(mono.Obj_InviteParents.gameObject, mono.Obj_LeftPrefab.gameObject);

                tmpChatItem.Init(go);
                tmpChatItem.SetData(info);
                tmpChatItem.Show();
                InviteChatList.Add(tmpChatItem);
            }

            else
            {
                SubWndChatItem tmpChatItem = InviteChatList[0];
                go = CommonFunction.ResetItemWnd(mono.Obj_InviteParents.gameObject, tmpChatItem.baseWnd);
                InviteChatList.Remove(tmpChatItem);
                InviteChatList.Add(tmpChatItem);
                tmpChatItem.SetData(info);
                tmpChatItem.Show();
            }
            // Invite and chat updates register under the same UIChatGridPosUpdate type but call
            // different scroll handlers.
            BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChatGridPosUpdate, InviteGridPosUpdate, 0.2f, false);
        }
        else
        {
            // A message counts as the local player's when sendName equals their RoleName. Those
            // use the right-hand prefab and everything else uses the left.
            if (info.sendName.Equals(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName))
            {
                if (MyChatList.Count < 10)
                {
                    SubWndChatItem tmpChatItem = new SubWndChatItem();

                    go = CommonFunction.GetItemWnd(mono.Obj_ChatParents.gameObject, mono.Obj_RightPrefab.gameObject);
                    tmpChatItem.Init(go);
                    tmpChatItem.SetData(info);
                    tmpChatItem.Show();
                    MyChatList.Add(tmpChatItem);
                }
                else
                {
                    // Recycling works as in the invite branch: row 0 is reused and moved to the
                    // end.
                    SubWndChatItem tmpChatItem = MyChatList[0];
                    go = CommonFunction.ResetItemWnd(mono.Obj_ChatParents.gameObject, tmpChatItem.baseWnd);
                    MyChatList.Remove(tmpChatItem);
                    MyChatList.Add(tmpChatItem);
                    tmpChatItem.SetData(info);
                    tmpChatItem.Show();
                }
            }
            else
            {
                if (OtherChatList.Count < 10)
                {
                    SubWndChatItem tmpChatItem = new SubWndChatItem();

                    go = CommonFunction.GetItemWnd(mono.Obj_ChatParents.gameObject, mono.Obj_LeftPrefab.gameObject);

                    tmpChatItem.Init(go);
                    tmpChatItem.SetData(info);
                    tmpChatItem.Show();
                    OtherChatList.Add(tmpChatItem);
                }

                else
                {
                    SubWndChatItem tmpChatItem = OtherChatList[0];
                    go = CommonFunction.ResetItemWnd(mono.Obj_ChatParents.gameObject, tmpChatItem.baseWnd);
                    OtherChatList.Remove(tmpChatItem);
                    OtherChatList.Add(tmpChatItem);
                    tmpChatItem.SetData(info);
                    tmpChatItem.Show();
                }
            }
            BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChatGridPosUpdate, ChatGridPosUpdate, 0.2f, false);
        }
    }

    public void ChatGridPosUpdate()
    {
        mono.Obj_ChatScrollbar.value = 0;
    }

    public void InviteGridPosUpdate()
    {
        mono.Obj_InviteScrollbar.value = 0;
    }
}
