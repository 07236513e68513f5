/*
 * Extension methods that flatten an NEOnlineUser into one delimited token string.
 */
namespace ZenvaLorSDK
{
    public static class NEOnlineUserAddON
    {
        public static string TS2Token(this NEOnlineUser user)
        {
            string device = string.Empty;
            device = "ANDROID";

            // The device is always ANDROID. Channel user id "a", name "b", token "c" and channel
            // "d" give "ANDROID|||a|||b|||c|||d".
            string testToken = string.Format("{0}|||{1}|||{2}|||{3}|||{4}"
                , device
                , user.GetCommonUserId()
                , user.getUserName()
                , user.getToken()
                , user.getChannelId());

            UnityEngine.Debug.Log("TS2Token - " + device);
            return testToken;
        }

        public static string GetCommonUserId(this NEOnlineUser user)
        {
            return user.getChannelUserId();
        }
    }
}
