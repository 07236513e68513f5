namespace ZenvaLorSDK
{

    using UnityEngine;
    using System.Collections;   // 코루틴을 사용하기 위해서는 이 name space를 추가해야 합니다.
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;

    public class ZenvaLorController : TsMonoSingleton<ZenvaLorController>
    {
        public class BaseGameInfo
        {
            public string RoalID;
            public string RoalName;
            public string Level;
            public string ServerID;
            public string ServerName;
            public string GUID;

            public BaseGameInfo()
            {
                RoalID = string.Empty;
                RoalName = string.Empty;
                Level = string.Empty;
                ServerID = string.Empty;
                ServerName = string.Empty;
            }
        }

        private static string PERMISSION_PREFIX = "android.permission.";
        private static string CURRENCY_TYPE = "CNY";
        public static int testcoin = 100;

        public class NEEventHandler
        {
            public delegate void OnListener(string msg, string cusomeData = "");
            public OnListener Success;
            public OnListener Failed;
            public string CustomData = string.Empty;
            public NEEventHandler(OnListener success, OnListener failed, string customData = "")
            {
                Success = success;
                Failed = failed;
                CustomData = customData;
            }
        }

        public static eResaonCode GetResultCode(string msg)
        {
            eResaonCode result = eResaonCode.NONE;
            Hashtable attrObj = (Hashtable)Procurios.Public.JSON.JsonDecode(msg);
            if (attrObj == null)
            {
                return eResaonCode.NONE;
            }
            Hashtable valueObj = (Hashtable)attrObj["value"];
            if (valueObj == null)
            {
                return eResaonCode.NONE;
            }
            // 코드
            string errorCode = valueObj.SafeParseString("result_code", string.Empty);
            int iErrorCode = -1;
            if (int.TryParse(errorCode, out iErrorCode))
            {
                object eObj = System.Enum.ToObject(typeof(eResaonCode), iErrorCode);
                if (System.Enum.IsDefined(typeof(eResaonCode), eObj) == false)
                {
                    result = eResaonCode.NONE;
                }
                else
                {
                    result = (eResaonCode)eObj;
                }
            }
            return result;
        }

        public static string GetMessage(string msg)
        {
            Hashtable attrObj = (Hashtable)Procurios.Public.JSON.JsonDecode(msg);
            if (attrObj == null)
            {
                return string.Empty;
            }
            Hashtable valueObj = (Hashtable)attrObj["value"];
            if (valueObj == null)
            {
                return string.Empty;
            }
            return valueObj.SafeParseString("result_msg", string.Empty);
        }
        // -------------------------------------------------------------------------------

        [DllImport("NEOnlineUnityHelper")]
        private static extern void exit(System.IntPtr context, string gameObject, string listener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void onCreate_listener(System.IntPtr context, string gameObject, string listener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void login(System.IntPtr context, string customParams);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void logout(System.IntPtr context, string customParams);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void charge(System.IntPtr context, string gameObject, string itemName, int unitPrice, int count, string callBackInfo, string callBackUrl, string payResultListener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void pay(System.IntPtr context, string gameObject, int unitPrice, string unitName, int count, string callBackInfo, string callBackUrl, string payResultListener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void purchase(System.IntPtr context, string gameObject, int unitPrice, string productId, string currencyType, string unitName, int count, string callBackInfo, string callBackUrl, string payResultListener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void payExtend(System.IntPtr context, string gameObject, int unitPrice, string unitName, string itemCode, string remain, int count, string callBackInfo, string callBackUrl, string payResultListener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void setRoleData(System.IntPtr context, string roleId, string roleName, string roleLevel, string zoneId, string zoneName);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void setData(System.IntPtr context, string key, string value);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void setLoginListener(System.IntPtr context, string gameObject, string listener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern void extend(System.IntPtr context, string data, string gameObject, string listener);

        [DllImport("NEOnlineUnityHelper")]
        private static extern bool isMusicEnabled(System.IntPtr context);

        [DllImport("NEOnlineUnityHelper")]
        private static extern string getData(System.IntPtr context, string key, string value);

        [DllImport("NEOnlineUnityHelper")]
        private static extern string getSdkVersion(System.IntPtr context);

        // -------------------------------------------------------------------------------

        private bool _initialized = false;

        // 안드 컨텍스트
        protected static AndroidJavaObject s_ActivityContext = null;
        //  안드 인터페이잇
        protected static AndroidJavaObject s_Interface = null;

        protected static ZenvaLoriOSBridge s_IOSBridge = null;

        // 유저 정보
        public NEOnlineUser User { get; private set; }
        // 로그인 성공 여부
        public bool IsLogin { get; private set; }
        // 연동 디바이스
        private string Device = "none";

        public BaseGameInfo GameInfo { get; set; }

        // 호출할 API에 대한 핸들러 정보
        private Dictionary<Constants.APICALLBACK, NEEventHandler> handlerMap = new Dictionary<Constants.APICALLBACK, NEEventHandler>();

        public System.Action<string> LogoutListener { get; set; }

        public ZenvaLorController()
        {
        }

        public void Initialize()
        {
            SetDontDestroy();

            User = null;
            IsLogin = false;
            GameInfo = new BaseGameInfo();

            InitActivity();
            InitPlatform();
        }

        private void InitActivity()
        {
            if (_initialized == true)
            {
                Debug.Log("#ZenvaLorController - already initialized");
                return;
            }
            _initialized = true;

            Debug.Log("Init-AND");
            if (s_ActivityContext != null)
            {
                return;
            }
            AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (UnityPlayerClass == null)
            {
                return;
            }

            s_ActivityContext = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

            // 로그인/아웃-창 닫기시 콜백 등록
            setLoginListener(s_ActivityContext.GetRawObject(), Constants.ZENVALOR_RECV_OBJECT,
                Constants.eResponse.LoginResult.ToString());
        }

        private void InitPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    Device = "android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    Device = "ios";
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    Device = "desktop";
                    break;
            }
        }

        public void Login(NEEventHandler henader)
        {
            Debug.Log("#ZenvaLorController : Login-Start");
            RegisterHandler(Constants.APICALLBACK.LOGIN, henader);
            login(s_ActivityContext.GetRawObject(), "Login");
        }

        private void StartIOSLogin()
        {
            if (s_IOSBridge.IsLogined() == true)
            {
                Debug.Log("#ZenvaLorController : Logined" +
                        string.Format("", User.GetCommonUserId(), User.getUserName(), User.getToken()));

                if (string.IsNullOrEmpty(User.GetCommonUserId()) == false && string.IsNullOrEmpty(User.getToken()) == false)
                {
                    Debug.Log("#ZenvaLorController : Base Data");
                    // 기존 내용 그대로 반환
                    LoginResult(MakeLoginSuccessJson(User.GetCommonUserId(), User.getUserName(),
                        User.getToken()));
                }
                else
                {
                    Debug.Log("#ZenvaLorController : Logout");
                    GetHandler(Constants.APICALLBACK.LOGIN);
                    s_IOSBridge.SwitchAccount();
                }
            }
            else
            {
                Debug.Log("#ZenvaLorController : Login");
                s_IOSBridge.Login(new EventHandler((string msg) =>
                {
                    // 성공
                    string[] ids = msg.Split(new string[] { "|||" }, System.StringSplitOptions.None);

                    string result = string.Empty;
                    if (ids.Length >= 3)
                    {
                        // 로그인 성공
                        result = MakeLoginSuccessJson(ids[0], ids[1], ids[2]);
                    }
                    else
                    {
                        // 로그인 실패 처리
                        Hashtable attrFailed = new Hashtable();
                        attrFailed.Add("result", "2");
                        result = Procurios.Public.JSON.JsonEncode(attrFailed);
                    }
                    LoginResult(result);
                },
                (string msg) =>
                {
                    // 실패
                    Hashtable attrFailed = new Hashtable();
                    attrFailed.Add("result", "2");
                    LoginResult(Procurios.Public.JSON.JsonEncode(attrFailed));
                }));
            }
        }

        private string MakeLoginSuccessJson(string userId, string userName, string token)
        {
            Hashtable userInfoAttr = new Hashtable();
            userInfoAttr.Add("id", userId);
            userInfoAttr.Add("username", userName); // 게임서버에서 보여줄 닉네임
            userInfoAttr.Add("token", token);       // 값(NS로그인)을 리턴

            Hashtable successAttr = new Hashtable();
            successAttr.Add("result", "1");
            successAttr.Add("userinfo", userInfoAttr);

            return Procurios.Public.JSON.JsonEncode(successAttr);
        }

        private void OnLogout(string msg)
        {
            Debug.Log("#ZenvalorController OnLogout : " + msg);
            switch (msg)
            {
                case "switch account":
                    break;
            }
            if (LogoutListener != null)
            {
                LogoutListener(msg);
            }
            IsLogin = false;
        }

        public void Logout(NEEventHandler handler)
        {
            RegisterHandler(Constants.APICALLBACK.LOGOUT, handler);
            logout(s_ActivityContext.GetRawObject(), "Logout");
        }

        public void Exit()
        {
            exit(s_ActivityContext.GetRawObject(), 
                Constants.ZENVALOR_RECV_OBJECT, Constants.eResponse.ExitResult.ToString());
        }

        public void Pay(string productId, string unitName, string productName,
            int unitPrice, int count, string userInfo, string callBackUrl, NEEventHandler handler)
        {
            Debug.Log(string.Format("ZenvaLorController Pay - productId:{0} unitName:{1} uniPrice:{2} count{3}", 
                productId, unitName, unitPrice, count));
            RegisterHandler(Constants.APICALLBACK.PAY, handler);

            string orderID = string.Format("orderID_{0}_{1}_{2}",
                            unitName,
                            System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                            User.GetCommonUserId());


            // 여기서 결제요청에 대한 문자열을 만들어 AndroidHelper에 넘겨 줌
            string customData = string.Empty;
            Hashtable attr = new Hashtable();
            Hashtable valueAttr = new Hashtable();
            valueAttr.Add("orderId", orderID);
            valueAttr.Add("unitName", unitName);
            valueAttr.Add("productId", productId);
            valueAttr.Add("userinfo", userInfo);
            valueAttr.Add("amount", unitPrice);

            attr.Add("value", valueAttr);
            customData = Procurios.Public.JSON.JsonEncode(attr);

            Debug.Log(">>>>>>>>>>>>>>1>");
            Debug.Log(customData);
            Debug.Log(">>>>>>>>>>>>>>>1");

            handler.CustomData = customData;

            purchase(s_ActivityContext.GetRawObject(), "ZenvaLorController", 
                unitPrice, unitName, CURRENCY_TYPE, productName, count, 
                customData, callBackUrl, Constants.eResponse.PayResult.ToString());
        }

        public void FinishPurchase(string tId, string pId, float currencyAmount, NEEventHandler handler)
        {
            RegisterHandler(Constants.APICALLBACK.PAY_FINISH, handler);
            UpdateDataToZenvaLor(Constants.SetDataKEY.submitPayment, CreatePurchaseInfo(tId, currencyAmount));

            var pHandler = GetHandler(Constants.APICALLBACK.PAY_FINISH);
            if (pHandler != null)
            {
                pHandler.Success(string.Empty, pHandler.CustomData);
            }
        }

        public void RetryUnfinishedPurchase(NEEventHandler handler)
        {
            RegisterHandler(Constants.APICALLBACK.PAY_UNFINISH_RETRY, handler);
            ArrayList jsonArray = new ArrayList();
            Hashtable attrSuccess = new Hashtable();
            attrSuccess.Add("value", jsonArray);

            var pHandler = GetHandler(Constants.APICALLBACK.PAY_UNFINISH_RETRY);
            if (pHandler != null)
            {
                pHandler.Success(Procurios.Public.JSON.JsonEncode(attrSuccess), pHandler.CustomData);
            }
        }

        private string CreatePurchaseInfo(string transactionId, float currencyAmount, string currencyType = "CNY")
        {
            // 코인의 단위는 센트기 때문에 100으로 나눠야 한다.
            float fee = currencyAmount / 100f;
            NEJSONObject json = new NEJSONObject();
            json.put("transactionId", transactionId);
            json.put("paymentType", Device);
            json.put("currencyType", currencyType); //CNY
            json.put("currencyAmount", fee);   //CNY
 
            return json.toString();
        }

        public void UpdateRoleData()
        {
            // 생성
            GameInfoSetting(Constants.SetDataKEY.createrole, GameInfo.GUID, GameInfo.RoalName, GameInfo.Level,
                "1", "none", "0", "NoParty", string.Empty, "-1");
        }

        public void UpdateLevelUp(int level)
        {
            // 레벨업
            if (level.ToString() != GameInfo.Level)
            {
                GameInfo.Level = level.ToString();
                GameInfoSetting(Constants.SetDataKEY.levelup, GameInfo.GUID, GameInfo.RoalName, GameInfo.Level,
                    "1", "none", "0", "NoParty", string.Empty, "-1");
            }
        }

        public void UpdateEnterServer()
        {
            GameInfoSetting(Constants.SetDataKEY.enterServer, GameInfo.GUID, GameInfo.RoalName, GameInfo.Level,
                "1", "none", "0", "NoParty", string.Empty, "-1");
        }

        public void UpdateRegData()
        {
            if (User != null)
            {
                UpdateDataToZenvaLor(Constants.SetDataKEY.submitReg, User.GetCommonUserId());
            }
        }

        private void UpdateDataToZenvaLor(Constants.SetDataKEY key, string data)
        {
            Debug.Log(string.Format("#ZenvaLorController - SetData [value:{0} data:{1}]", key.ToString(), data));
#if UNITY_ANDROID && !UNITY_EDITOR
            setData(s_ActivityContext.GetRawObject(), key.ToString(), data);
#endif
        }

        public void GameInfoSetting(Constants.SetDataKEY dataKey,
            string roleId,             //角色ID
            string roleName,            //角色名称
            string roleLevel,          //角色等级
            string zoneId = "1",               //区服id  --- 고정값 1
            string zoneName = "none",             //区服名称  --- 고정값 none
            string balance = "0",               //角色金额  --- 고정값 0
            string partyName = "NoParty",         //帮派名称  --- 고정값 NoParty
            string roleCTime = "",            //角色创建时间(13头时间戳)
            string roleLevelMTime = "-1")       //角色等级变化时间(13头时间
        {
            NEJSONObject json = new NEJSONObject();

            json.put("roleId", roleId);                 //角色ID
            json.put("roleName", roleName);             //角色名称
            json.put("roleLevel", roleLevel);           //角色等级
            json.put("zoneId", zoneId);                 //区服id
            json.put("zoneName", zoneName);             //区服名称
            json.put("balance", balance);               //角色金额
            json.put("vip", "1");                       //角色VIP等级
            json.put("partyName", partyName);           //帮派名称
            json.put("roleCTime", roleCTime);           //角色创建时间(13头时间戳)
            json.put("roleLevelMTime", roleLevelMTime); //角色等级变化时间(13头时间

            if (dataKey == Constants.SetDataKEY.enterServer)
            {
                // 입장 시 서버정보 셋팅
                setRoleData(s_ActivityContext.GetRawObject(), roleId, roleName, roleLevel, zoneId, zoneName);
            }
            UpdateDataToZenvaLor(dataKey, json.toString());
        }

        private string AddData(string original, Hashtable addData)
        {
            Hashtable parsedJson = (Hashtable)Procurios.Public.JSON.JsonDecode(original);

            foreach(DictionaryEntry el in addData)
            {
                parsedJson.Add(el.Key, el.Value);
            }

            return Procurios.Public.JSON.JsonEncode(parsedJson);
        }

        public void GrantPermissionsSucess(string msg)
        {
            var pHandler = GetHandler(Constants.APICALLBACK.PERMISSION);
            if (pHandler != null)
            {
                pHandler.Success(msg, string.Empty);
            }
        }

        public void GrantPermissionsFailed(string msg)
        {
            var pHandler = GetHandler(Constants.APICALLBACK.PERMISSION);
            if (pHandler != null)
            {
                pHandler.Failed(msg, string.Empty);
            }
        }

        public static string GetUpdateURL()
        {
            return string.Empty;
        }

        public void ShowCenter()
        {
            string isExist = getData(s_ActivityContext.GetRawObject(), "isUserCenterExist", string.Empty);
            if (isExist.Equals("YES"))
            {
                setData(s_ActivityContext.GetRawObject(), "userCenter", string.Empty);
            }
        }

        public void ShowFloatView(bool show)
        {
            string showOrHide = (show == true) ? "showFloatView" : "hideFloatView";
            Debug.Log("#ZenvalorController = " + showOrHide);
            setData(s_ActivityContext.GetRawObject(), showOrHide, string.Empty);
        }

        public bool IsCenterExist()
        {
            try
            {
                string isExist = getData(s_ActivityContext.GetRawObject(), "isUserCenterExist", string.Empty);
                if (isExist.Equals("YES"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        private void LoginResult(string result)
        {
            Debug.Log("#ZenvaLorController : LoginResult");

            Hashtable attr = (Hashtable)Procurios.Public.JSON.JsonDecode(result);

            
            string isSuccess = attr.SafeParseString("result", string.Empty); ;
            string customParams = attr.SafeParseString("customParams", string.Empty);
            switch (isSuccess)
            {
                case "1":      // 로그인 성공
                    Hashtable userInfo = attr["userinfo"] as Hashtable;

                    if (userInfo != null)
                    {
                        long userId = userInfo.SafeParseLong("id", 0);
                        string channelId = userInfo.SafeParseString("channelid", string.Empty);
                        string channelUserId = userInfo.SafeParseString("channeluserid", string.Empty);
                        string userName = userInfo.SafeParseString("username", string.Empty, true);
                        string token = userInfo.SafeParseString("token", string.Empty);
                        string productCode = userInfo.SafeParseString("productcode", string.Empty);

                        Debug.Log(">>>>>>>>>>>>>> Init LOGIN_SUCCESS");
                        User = new NEOnlineUser(userId, channelId, channelUserId, userName, token, productCode);

                        // 로그인 완료 후 
                        UpdateDataToZenvaLor(Constants.SetDataKEY.submitLogin
                            , User.GetCommonUserId());

                        Debug.Log(string.Format("USER:{0} {1}", 
                            User.GetCommonUserId(), User.getUserName()));
                    }

                    Hashtable jbAttr = new Hashtable();
                    Hashtable jbValueAttr = new Hashtable();
                    jbValueAttr.Add("jailbreak_yn", "N");
                    jbAttr.Add("value", jbValueAttr);

                    IsLogin = true;
                    var pHandler = GetHandler(Constants.APICALLBACK.LOGIN);

                    if (pHandler != null)
                    { 
                        pHandler.Success(AddData(result, jbAttr), string.Empty);
                    }
                    break;
                case "2": // 로그인 실패
                    IsLogin = false;
                    var pFailedHandler = GetHandler(Constants.APICALLBACK.LOGIN, false);
                    if (pFailedHandler != null)
                        pFailedHandler.Failed(result, string.Empty);
                    break;
                case "0": // 로그아웃 취소 & 계정 변경
                    IsLogin = false;
                    var pCancelHandler = GetHandler(Constants.APICALLBACK.LOGOUT);
                    if (pCancelHandler != null)
                    {
                        pCancelHandler.Success(result, string.Empty);
                    }
                    else
                    {
                        switch (customParams)
                        {
                            case "switchAccount":
                                OnLogout("switch account"); // 계정을 변경하는 경우만
                                break;
                        }
                    }
                    break;
            }
        }

        private void ExitResult(string result)
        {
            NEJSONObject protocol = new NEJSONObject(result);
            string value = (string)protocol.get("result");
            string data = (string)protocol.get("data");

            switch (value)
            {
                case "0":
                    break;
                case "1":
                    break;
            }
        }

        private void PayResult(string result)
        {
            Debug.Log("#PayResult=" + result);
            NEJSONObject protocol = new NEJSONObject(result);

            string value = (string)protocol.get("result");
            string data = (string)protocol.get("data");

            switch (value)
            {
                case "0":
                    Debug.Log("#PayResult=PAY_SUCCESS" + data);
                    var hSuccess = GetHandler(Constants.APICALLBACK.PAY);
                    if (hSuccess != null)
                    {
                        hSuccess.Success(data, hSuccess.CustomData);
                    }
                    break;
                case "1":
                    Debug.Log("#PayResult=PAY_FAILURE" + data);
                    var hFail = GetHandler(Constants.APICALLBACK.PAY);
                    if (hFail != null)
                    {
                        string msgInfo = ParsingErrorCode(data);
                        hFail.Failed(msgInfo, string.Empty);
                    }
                    break;
                case "2":
                    Debug.Log("#PayResult=PAY_ORDER_NO : "+ data);
                    var hProcess = GetHandler(Constants.APICALLBACK.PAY, false);
                    if (hProcess != null)
                    {
                        Hashtable jsonHash = (Hashtable)Procurios.Public.JSON.JsonDecode(hProcess.CustomData);

                        Hashtable jsonVal = (Hashtable)jsonHash["value"];
                        jsonVal.Add("orderId_sdk", data);

                        // 원본 커스텀데이터 업데이트 수행
                        hProcess.CustomData = Procurios.Public.JSON.JsonEncode(jsonHash);
                        Debug.Log("#PayResult=customData : " + hProcess.CustomData);
                    }
                    break;
            }
        }
        // -------------------------------------------------------------------------------
        public static string ParsingErrorCode(string msg)
        {
            string errorCode = string.Empty;
            string errorMessage = string.Empty;
            string[] sep = msg.Split('.');

            foreach (string s in sep)
            {
                string[] lR = s.Split('=');
                if (lR.Length == 2)
                {
                    string key = lR[0].Trim().ToLower();
                    string value = lR[1].Trim();
                    switch (key)
                    {
                        case "errorcode":
                            errorCode = value;
                            break;
                        case "error message":
                            errorMessage = value;
                            break;
                    }
                }
            }
            if (string.IsNullOrEmpty(errorCode) || string.IsNullOrEmpty(errorMessage))
            {
                Debug.Log("#ParsingErrorCode Failed - parsing error : " + msg);
                return msg;
            }
            int iErrorCode = -1;
            eResaonCode resultCode = eResaonCode.NONE;
            if (int.TryParse(errorCode, out iErrorCode))
            {
                object eObj = System.Enum.ToObject(typeof(eResaonCode), iErrorCode);
                if (System.Enum.IsDefined(typeof(eResaonCode), eObj) == false)
                {
                    resultCode = eResaonCode.NONE;
                }
                else
                {
                    resultCode = (eResaonCode)eObj;
                }
                
            }



            if (iErrorCode <= 0)
            {
                Debug.Log("#ParsingErrorCode Failed (no define code) - msg : " + msg);
                return msg;
            }
            Hashtable attr = new Hashtable();
            Hashtable valueAttr = new Hashtable();
            valueAttr.Add("result_code", resultCode);
            valueAttr.Add("result_msg", errorMessage);
            attr.Add("value", valueAttr);
            return Procurios.Public.JSON.JsonEncode(attr);
        }

#region Handler

        private void RegisterHandler(Constants.APICALLBACK method, NEEventHandler handler)
        {
            handlerMap.Remove(method);
            handlerMap.Add(method, handler);
        }

        private NEEventHandler GetHandler(Constants.APICALLBACK method, bool removeEvent = true)
        {
            NEEventHandler event_ = null;
            handlerMap.TryGetValue(method, out event_);
            if (removeEvent)
                handlerMap.Remove(method);
            return event_;
        }

#endregion Handler
    }
}
