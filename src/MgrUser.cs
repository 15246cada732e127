/*
 * Searches users by role name. RequestUserInfo stores a callback and sends the query. AddUserInfo
 * replaces the search list with the results, takes the first as current and runs the callback.
 * Init must run first to create the list.
 */
using System.Collections.Generic;

public class MgrUser : BaseMgrSingleton<MgrUser>
{
    //当前搜索列表
    public List<UserInfo> curSearchUserInfoList;
    //当前搜索ui
    public UserInfo curSearchUserInfo;

    #region 回调
    System.Action callBack;
    #endregion

    #region Init
    public void Init()
    {
        curSearchUserInfoList = new List<UserInfo>();
        
    }
    #endregion
    #region Request
    public void RequestUserInfo(string _userName, System.Action _callBack)
    {
        // A newer request replaces the callback of one still waiting.
        callBack = _callBack;
        JsonValue _jsonSend = new JsonValue();

        _jsonSend.Add("RoleName", _userName);

        BaseProtocolRequest.SendProtocalContent(IO.Operations.MyOperationCode.MyUsers, IO.Operations.MySubOperationCode.GetMyUsersItemInfo, _jsonSend, true);
    }
    #endregion

    #region Recv
    public void AddUserInfo(JsonValue _value)
    {
        for(int i = 0 ; i < curSearchUserInfoList.Count;i++)
        {
            curSearchUserInfoList[i] = null;
        }
        curSearchUserInfoList.Clear();

		for (int i = 0; i < _value.GetLength(); i++)
        {
			JsonValue _jv = _value.Get(i);
            UserInfo _userInfo = new UserInfo(_jv, false);

            curSearchUserInfoList.Add(_userInfo);
        }

        // On an empty result curSearchUserInfo keeps the user from the previous search.
        if(curSearchUserInfoList.Count>0)
        {
            curSearchUserInfo = curSearchUserInfoList[0];
        }

        if (callBack != null)
        {
            callBack();
        }
    }
    #endregion
}
