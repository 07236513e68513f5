/*
 * Shared names for the SDK wrapper: the callback object name, the pay-sync URL choice, pay type
 * strings and enums. ZenvaLorController sends SetDataKEY and eResponse members through ToString(),
 * so each member's spelling is the exact string the native helper receives. APICALLBACK members
 * key its one-handler-per-call table.
 */
namespace ZenvaLorSDK
{
    public static class Constants
    {
        /// <summary>
        /// Name of the object the native helper calls back into. The controller pairs it with an
        /// eResponse name in setLoginListener and exit, and Pay passes the same literal, so all
        /// three must match.
        /// </summary>
        public const string ZENVALOR_RECV_OBJECT = "ZenvaLorController";

        /// <summary>
        /// The real routing server gets an empty URL; every other server gets the API server
        /// address with "/zenvalorCp/" appended.
        /// </summary>
        public static string GetPaySyncURL()
        {
            if (SGT.Router.RoutingServer == TsServerRouterSGT.eRoutingServerType.real)
            {
                return string.Empty;
            }
            else
            {
                // APIServer is used as it is, so a value that ends in a slash gives a double
                // slash: "h/" becomes "h//zenvalorCp/".
                return string.Format("{0}/zenvalorCp/", SGT.Router.APIServer);
            }
        }

        /// <summary>
        /// These are static fields rather than const, so they can be reassigned at run time and
        /// callers read the current value instead of an inlined copy.
        /// </summary>
        public static string PAYTYPE_PAY = "pay";
        public static string PAYTYPE_CHARGE = "charge";
        public static string PAYTYPE_PAY_EXTEND = "payextend";
        public static string PAYTYPE_ROLE = "setData";



        public static class Android
        {
            public enum Permission
            {
                READ_CALENDAR,          //READ_CALENDAR".
                WRITE_CALENDAR,          //"WRITE_CALENDAR".
                CAMERA,          //"CAMERA".
                READ_CONTACTS,          //"READ_CONTACTS".
                WRITE_CONTACTS,          //"WRITE_CONTACTS".
                GET_ACCOUNTS,          //"GET_ACCOUNTS".
                ACCESS_FINE_LOCATION,          //"ACCESS_FINE_LOCATION".
                ACCESS_COARSE_LOCATION,          //"ACCESS_COARSE_LOCATION".
                RECORD_AUDIO,          //"RECORD_AUDIO".
                READ_PHONE_STATE,          //"READ_PHONE_STATE".
                CALL_PHONE,          //"CALL_PHONE".
                READ_CALL_LOG,          //"READ_CALL_LOG".
                WRITE_CALL_LOG,          //"WRITE_CALL_LOG".
                ADD_VOICEMAIL,          //"ADD_VOICEMAIL"."com.android.voicemail.permission.ADD_VOICEMAIL".
                USE_SIP,          //"USE_SIP".
                PROCESS_OUTGOING_CALLS,          //"PROCESS_OUTGOING_CALLS".
                BODY_SENSORS,          //"BODY_SENSORS".
                SEND_SMS,          //"SEND_SMS".
                RECEIVE_SMS,          //"RECEIVE_SMS".
                READ_SMS,          //"READ_SMS".
                RECEIVE_WAP_PUSH,          //"RECEIVE_WAP_PUSH".
                RECEIVE_MMS,          //"RECEIVE_MMS".
                READ_EXTERNAL_STORAGE,          //"READ_EXTERNAL_STORAGE".
                WRITE_EXTERNAL_STORAGE,          //"WRITE_EXTERNAL_STORAGE".
            }

            public enum Market
            {
                GOOGLEPLAY,
                TSTORE,
                OLLEHMARKET,
                OZSTORE,
                NSTORE,
                ONESTORE
            }

            public enum ScreenOrientation
            {
                LANDSCAPE,          //"landscape".
                PORTRAIT,          //"portrait".
                SENSOR_LANDSCAPE,          //"ScreenOrientation.sensorLandscape".
            }
        }

        public enum PAYTYPE
        {
            wechat,
            alipay
        }

        /// <summary>
        /// The member name goes out through ToString() as the setData key, so renaming a member
        /// changes the key sent to the native side.
        /// </summary>
        public enum SetDataKEY
        {
            submitReg,
            submitLogin,
            submitPayment,
            submitEvent,
            roleDataUpdate,
            enterServer,
            createrole,
            levelup,
            loginGameRole,
            orderCreateData
        }

        /// <summary>
        /// Each name is the listener method the native side calls, and it matches the controller's
        /// LoginResult, ExitResult or PayResult method, so renaming a member breaks that callback.
        /// </summary>
        public enum eResponse
        {
            LoginResult,
            ExitResult,
            PayResult
        }

        /// <summary>
        /// These are the keys of the controller's handler table. Registering a key replaces the
        /// earlier handler, and a default lookup removes it.
        /// </summary>
        public enum APICALLBACK
        {
            LOGIN,
            LOGOUT,
            PAY,
            PAY_FINISH,
            PAY_UNFINISH_RETRY,
            PERMISSION
        }
    }
}
