// Community SDK stand-in (KTsdk): no community service is reachable, so sign-in and profile requests answer "not logged in".
using System;

namespace KTsdk
{
    public class KTUser { }

    public class KTError
    {
        public int code;
        public string description;
    }

    public static class KTAccountManager
    {
        private static KTError NotLoggedIn() => new KTError { code = 1, description = "not logged in: no community service" };

        public static void LoginWithGameUser(string gameUserId, Action<KTUser, KTError> callback) { callback(null, NotLoggedIn()); }

        public static void UpdateProfile(string nickname, string avatarPath, int gender, Action<bool, KTUser, KTError> callback) { callback(false, null, NotLoggedIn()); }

        public static void setUserProfileLocks(int locks) { }
    }
}
