/*
 * Holds a user's relation records (follow, blacklist and other relation types) in two lists and
 * answers lookups over them. Records whose UserId is the requested user go into myRelationsList,
 * and the rest go into otherRelationsList. Init creates the lists and requests the logged-in
 * user's relations, with a callback that sets the main window's relation red dot from
 * isNewFollower. The request methods only send protocol messages. GetRelationsList takes the list
 * reply, rebuilds both lists and then runs the stored callbacks. curUserID and callBack are
 * overwritten by every RequestRelations, so a reply is split against whichever user was requested
 * last.
 */
using System;
using System.Collections.Generic;
using IO.Operations;

public class MgrMyRelation : BaseMgrSingleton<MgrMyRelation>
{
    public List<RelationInfo> myRelationsList;
    public List<RelationInfo> otherRelationsList;

    int curUserID;
    Action callBack;
    Action uiCallBack;

    public void Init()
    {
        myRelationsList = new List<RelationInfo>();
        otherRelationsList = new List<RelationInfo>();

        BaseMgrSingleton<MgrMyRelation>.Instance.RequestRelations(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, () =>
        {
            BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogRelation(isNewFollower());
        });
    }

    public void RequestRelations(int _userId, Action _callBack)
    {
        // GetRelationsList compares each record's UserId with this value to decide which list it
        // joins.
        curUserID = _userId;
        callBack = _callBack;

        JsonValue value = new JsonValue();
        value.Add(CommonProtocolKey.UserId,_userId);
        // IsCurPlayer is 1 here, while MgrRelation sends the same GetList request with 0.
        value.Add(CommonProtocolKey.IsCurPlayer, 1);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRelations, MySubOperationCode.GetList, value,true);
    }

    public void SetRelations(int _otherUserId, RelationType _type, Action _callBack = null)
    {
        //设置与他人的关系
        JsonValue value = new JsonValue();
        value.Add(CommonProtocolKey.OtherUserId,_otherUserId);
        value.Add(CommonProtocolKey.Relation,(byte)_type);
        // uiCallBack runs once, on the next list reply, and is then cleared. A second SetRelations
        // before that reply replaces the first callback.
        uiCallBack = _callBack;
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRelations, MySubOperationCode.AddItem, value,true);
    }

    public void UpdateRelations()
    {
        JsonValue value = new JsonValue();
        value.Add(CommonProtocolKey.UserId, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRelations, MySubOperationCode.UpdateItem, value, true);
    }

    public void GetRelationsList(JsonValue _value)
    {
        //清空列表
        for (int i = 0; i < myRelationsList.Count; i++)
        {
            myRelationsList[i] = null;
        }
        myRelationsList.Clear();
        for (int i = 0; i < otherRelationsList.Count; i++)
        {
            otherRelationsList[i] = null;
        }
        otherRelationsList.Clear();

        // Index 0 of the reply is skipped and records start at index 1, so a reply of length 1
        // leaves both lists empty.
        for (int i = 1; i < _value.GetLength(); i++)
        {
            JsonValue value = _value.Get(i);

            RelationInfo info = new RelationInfo(value);

            // A match means the requested user made this relation. Any other record is a relation
            // another user holds toward them.
            if (info.UserId == curUserID)
            {
                myRelationsList.Add(info);
            } else
            {
                otherRelationsList.Add(info);
            }
        }

        // callBack is never cleared, so it runs again on every later list reply until
        // RequestRelations stores a new one.
        if (callBack != null)
        {
            callBack();
        }

        if (uiCallBack != null)
        {
            uiCallBack();
            uiCallBack = null;
        }
    }

    /// <summary>
    /// 获取是否关注
    /// </summary>
    /// <returns></returns>
    public bool GetOtherRelations(RelationType _relationType)
    {
        for (int i = 0; i < otherRelationsList.Count; i++)
        {
            // True when some other user holds a relation of this type toward the logged-in user,
            // for example when someone follows them.
            if (otherRelationsList[i].otherUserId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id && otherRelationsList[i].relationType == _relationType)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 获取我添加的关注
    /// </summary>
    /// <returns></returns>
    public bool GetMyRelations(int _otherUserId,RelationType _relationType)
    {
        for (int i = 0; i < myRelationsList.Count; i++)
        {
            // Matches only relations made by the user last requested, since only those records are
            // in myRelationsList.
            if (myRelationsList[i].otherUserId == _otherUserId && myRelationsList[i].relationType == _relationType)
            {
                return true;
            }
        }

        return false;
    }

    public List<RelationInfo> GetMyRelationByType(RelationType _relationType)
    {
        List<RelationInfo> _list = new List<RelationInfo>();
        for (int i = 0; i < myRelationsList.Count;i++)
        {
            if (myRelationsList[i].relationType == _relationType)
            {
                _list.Add(myRelationsList[i]);
            }
        }
        return _list;
    }

    public List<RelationInfo> GetOtherRelationByType(RelationType _relationType)
    {
        List<RelationInfo> _list = new List<RelationInfo>();
        for (int i = 0; i < otherRelationsList.Count; i++)
        {
            if (otherRelationsList[i].relationType == _relationType)
            {
                // Unread records (isRead 0) are inserted at the front and read ones appended. For
                // example, read A, unread B, unread C come out as C, B, A.
                if (otherRelationsList[i].isRead == 0)
                {
                    _list.Insert(0, otherRelationsList[i]);
                }
                else
                {
                    _list.Add(otherRelationsList[i]);
                }
            }
        }
        return _list;
    }

    public bool isNewFollower()
    {
        for (int i = 0; i < otherRelationsList.Count; i++)
        {
            // Returns on the first unread Follow record. This result is what Init's callback uses
            // for the relation red dot.
            if (otherRelationsList[i].relationType == RelationType.Follow && otherRelationsList[i].isRead == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断是否关注过
    /// </summary>
    /// <returns></returns>
    public bool isFollow(int _userId)
    {
        for (int i = 0; i < myRelationsList.Count; i++)
        {
            if (_userId == myRelationsList[i].otherUserId && myRelationsList[i].relationType == RelationType.Follow)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断是否拉黑
    /// </summary>
    /// <returns></returns>
    public bool isBlack(int _userId)
    {
        for (int i = 0; i < myRelationsList.Count; i++)
        {
            if (_userId == myRelationsList[i].otherUserId && myRelationsList[i].relationType == RelationType.BlackList)
            {
                return true;
            }
        }
        return false;
    }

}
