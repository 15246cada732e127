/*
 * Holds the mailbox in list. Init creates it and requests the mail list. GetMailListResult either
 * replaces the list or merges by Id, putting new unread mail first and new read mail last. Read
 * and delete requests go out through the Send methods. Their replies come back through
 * ReadMailSuccess (a merge) and DeleteMailSuccess, and each handler refreshes WndMail or the mail
 * red toggle on WndMain.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;

/// <summary>
/// 邮箱管理器
/// </summary>
public class MgrMail : BaseMgrSingleton<MgrMail>
{
    public List<MailInfo> list;

    /// <summary>
    /// 构造
    /// </summary>
    public void Init()
    {
        list = new List<MailInfo>();
        ReqMailList();
    }

    /// <summary>
    /// 发送获取邮件列表
    /// </summary>
    public void ReqMailList()
    {
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.GetList, _value);
    }

    /// <summary>
    /// 发送邮箱信息
    /// </summary>
    public void SendMail()
    {
        // Builds a fixed mail (title, content, reward string "2:100", sender name and icon,
        // MailSendToId "0") and sends it as a new item.
        JsonValue _value = new JsonValue();
        _value.Add("MailTitle", "gmtest1");
        _value.Add("MailContent", "i am gm");
        string tempReward = string.Empty;
        for (int i = 0; i < BaseRefDataSingleton<RefSkillList>.Instance.refList.Count; i++)
        {
            if (BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillIsReady && BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillType == MySkillType.ACTIVE)
            {
                tempReward += BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillId + ":" + BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillExchangeCost + ";";
            }
        }
        tempReward = tempReward.TrimEnd(';');
        _value.Add("MailRewardString", "2:100");
        _value.Add("MailSenderName", "gm");
        _value.Add("MailSenderIcon", "Avatar_1");
        _value.Add("MailSendToId", "0");
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.AddItem, _value);
    }

    public void GetMailListResult(JsonValue jsonData, bool isUpdate = false)
    {
        // When isUpdate is false the list is replaced completely; ReadMailSuccess passes true to
        // merge into the current list instead.
        if(!isUpdate)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = null;
            }
            list.Clear();
        }
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            MailInfo _mailInfo;
            JsonValue value = jsonData.Get(i);
            if (!value.IsNull())
            {
                int _id = value.Get("Id").GetInt();

                _mailInfo = GetMailInfo(_id);

                if (_mailInfo == null)
                {
                    _mailInfo = CommomJsonToObj.GetMailInfo(value);
                    // Unread mail goes to the front, read mail to the back. From [A(read)], a new
                    // unread B gives [B, A], and then a new read C gives [B, A, C]. Several unread
                    // mails in one reply end up in reverse reply order.
                    if (!_mailInfo.hasRead)
                    {
                        list.Insert(0, _mailInfo);
                    }
                    else
                    {
                        list.Add(_mailInfo);
                    }
                }
                else
                {
                    // A known mail is updated in place and keeps its position, even if its read
                    // state changes.
                    _mailInfo.ReSetInfo(value);
                }
            }

           

        }
        // After every merge the red toggle follows isHadUnReadMail.
        BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogMail(isHadUnReadMail());
        return;
    }

    private MailInfo GetMailInfo(int _id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (_id == list[i].id)
            {
                return list[i];
            }
        }
        return null;
    }

    public void SendReadAll()
    {
        for (int i = 0; i < list.Count; i++)
        {
            // One read request is sent for every mail in the list, read or not, each with its own
            // reward string.
            SendReadMail(list[i].id, list[i].reward);
        }
    }

    public void SendDeleteAll()
    {
        SendDeleteAllReadMail();
    }

    /// <summary>
    /// 发送已读
    /// </summary>
    public void SendReadMail(int id,string reward)
    {
        JsonValue _value = new JsonValue();
        _value.Add("Id", id);
        _value.Add("reward", reward);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.UpdateItem, _value);
    }

    public void SendDeleteMail(int id)
    {
        JsonValue _value = new JsonValue();
        _value.Add("Id", id);
        _value.Add("IsALL", 0);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.DeleteItem, _value);
    }

    public void SendDeleteAllReadMail()
    {
        JsonValue _value = new JsonValue();
        _value.Add("IsALL", 1);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.DeleteItem, _value);
    }

   /// <summary>
   /// 删除邮件返回
   /// </summary>
   /// <param name="_value"></param>
    public void DeleteMailSuccess(JsonValue _value)
    {
        if (!_value.Get(0).IsNull())
        {
            int _id = _value.Get(0).Get("Id").GetInt();
            // An Id of -1 means all read mail was deleted. The i-- undoes the index shift after
            // RemoveAt: [r, r, u] removes index 0, steps back, removes the new index 0, and leaves
            // [u].
            if (_id == -1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].hasRead)
                    {
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }
            else
            {
                // Any other Id removes the list entry with that id.
                for (int i = 0; i < list.Count; i++)
                {
                    if (_id == list[i].id)
                    {
                        list.RemoveAt(i);
                    }
                }
            }
            
        }
        // Both refreshes run even when the reply's first element is null.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshMailDetailInfo);
        BaseWndSingleton<WndMail, WndMailMono>.Instance.RefreshInfo();
    }

    public void ReadMailSuccess(JsonValue _value)
    {
        // Merging in update mode keeps every mail the reply does not mention.
        GetMailListResult(_value, true);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshMailDetailInfo);
        BaseWndSingleton<WndMail, WndMailMono>.Instance.RefreshInfo();
    }

    public bool isHadUnReadMail()
    {
        // Returns true at the first unread mail, and false for an empty list.
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].hasRead)
            {
                return true;
            }
        }
        return false;
    }
}
