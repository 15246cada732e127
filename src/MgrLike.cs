/*
 * Holds like records received from the server. RequestLikeInfo stores an optional callback and
 * requests the list, and the reply reaches GetLikeList(JsonValue), which replaces the list and
 * invokes the callback. SendLikeInfo blocks liking oneself locally. Its reply is handled by
 * RefreshLikeList, which either reports that the player was already liked or replaces the list.
 * GetLikeList(int) filters the stored records by OtherUserId.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;

/// <summary>
/// 点赞管理器
/// </summary>
public class MgrLike : BaseMgrSingleton<MgrLike>
{
    /// <summary>
    /// Null until Init, so handlers called before Init throw.
    /// </summary>
    public List<LikeInfo> list;
    public Action callback;

    public void Init()
    {
        list = new List<LikeInfo>();
    }

    /// <summary>
    /// 刷新在线点赞列表
    /// </summary>
    /// <param name="_otherUserId"></param>
    public void RequestLikeInfo(int _otherUserId,Action _callback = null)
    {
        // Only one callback is held: a new request overwrites a pending one. The callback is not
        // cleared after use, so later list replies invoke it again.
        callback = _callback;
        JsonValue _value = new JsonValue();
        _value.Add("OtherUserId", _otherUserId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyLikes, MySubOperationCode.GetList, _value);
    }

    /// <summary>
    /// 发送点赞
    /// </summary>
    /// <param name="_otherUserId"></param>
    public void SendLikeInfo(int _otherUserId)
    {
        // Liking oneself is refused before anything is sent.
        if (_otherUserId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            DebugGame.LogError("不能给自己点赞");
            CommonFunction.ShowHit("CanNotLikeSelf");
            return;
        }
        JsonValue _value = new JsonValue();
        _value.Add("OtherUserId", _otherUserId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyLikes, MySubOperationCode.AddItem, _value);
    }

    public void GetLikeList(JsonValue _value)
    {
        // Each slot is set to null before Clear, and then the list is rebuilt only from this
        // reply.
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = null;
        }
        list.Clear();
        for (int i = 0; i < _value.GetLength(); i++)
        {
            LikeInfo _likeInfo;
            JsonValue _tempValue = _value.Get(i);
            _likeInfo = new LikeInfo(_tempValue);
            list.Add(_likeInfo);
        }
        if(callback != null)
        {
            callback();
        }
    }

    public void RefreshLikeList(JsonValue _value)
    {
        // The key is read as "ErroCode". If the key is missing or its value is not 0, the reply
        // counts as success and the list is replaced.
        if (!_value.Get(0).Get("ErroCode").IsNull() && _value.Get(0).Get("ErroCode").GetInt() == 0)
        {
            CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("hadLikeThisPlayer"));
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            list[i] = null;
        }
        list.Clear();
        for (int i = 0; i < _value.GetLength(); i++)
        {
            LikeInfo _likeInfo;
            JsonValue _tempValue = _value.Get(i);
            _likeInfo = new LikeInfo(_tempValue);
            list.Add(_likeInfo);
        }
    }

    public List<LikeInfo> GetLikeList(int _UserID)
    {
        List<LikeInfo> _list = new List<LikeInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            LikeInfo _info = list[i];
            // Returns a new list, which is empty when no record matches.
            if (_info.OtherUserId == _UserID)
            {
                _list.Add(_info);
            }
        }
        return _list;
    }
}
