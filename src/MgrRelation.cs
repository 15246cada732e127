/*
 * Parses relation lists for any viewed user, which is why RequestRelations sends IsCurPlayer 0.
 * GetRelationsList splits the records into those the requested user made and those others made
 * toward them, then runs the stored callback. The two count methods read those lists. Init must
 * have run before a reply arrives, because GetRelationsList walks both lists.
 */
using System;
using System.Collections.Generic;
using IO.Operations;

public class MgrRelation : BaseMgrSingleton<MgrRelation>
{
    public List<RelationInfo> myRelationsList;
    public List<RelationInfo> otherRelationsList;

    int curUserID;
    Action callBack;
    public void Init()
    {
        myRelationsList = new List<RelationInfo>();
        otherRelationsList = new List<RelationInfo>();
    }

    public void RequestRelations(int _userId, Action _callBack)
    {
        curUserID = _userId;
        callBack = _callBack;

        JsonValue value = new JsonValue();
        value.Add(CommonProtocolKey.UserId,_userId);
        value.Add(CommonProtocolKey.IsCurPlayer, 0);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRelations, MySubOperationCode.GetList, value,true);
    }

    /// <summary>
    /// Clears both lists and refills them from index 1 of the reply, skipping element 0.
    /// </summary>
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

        for (int i = 1; i < _value.GetLength(); i++)
        {
            JsonValue value = _value.Get(i);

            RelationInfo info = new RelationInfo(value);

            if (info.UserId == curUserID)
            {
                myRelationsList.Add(info);
            } else
            {
                otherRelationsList.Add(info);
            }
        }

        // The stored callback is not cleared and runs on each later reply until RequestRelations
        // replaces it.
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// 获取其他玩家对自己的关注数量
    /// </summary>
    /// <returns></returns>
    public int GetFollowerCount()
    {
        // Counts Follow records made by other users toward the requested user, which gives that
        // user's follower count.
        int _count = 0;
        for (int i = 0; i < otherRelationsList.Count; i++)
        {
            if (otherRelationsList[i].relationType == RelationType.Follow)
            {
                _count++;
            }
        }
        
        return _count;
    }

    /// <summary>
    /// 获取自己关注他人数量
    /// </summary>
    /// <returns></returns>
    public int GetFollowCount()
    {
        // Counts Follow records the requested user made, which gives how many users they follow.
        int _count = 0;
        for (int i = 0; i < myRelationsList.Count; i++)
        {
            if (myRelationsList[i].relationType == RelationType.Follow)
            {
                _count++;
            }
        }

        return _count;
    }

}
