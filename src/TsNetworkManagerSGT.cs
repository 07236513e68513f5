/*
 * Sends Thrift request structs to an HTTP API and turns the replies back into Thrift answer
 * structs for a callback. Serialize binary-encodes, compresses and Base64-encodes a request.
 * SendToApiServer posts it as a form, and the WaitForRequest coroutine waits for the reply, then
 * either deserializes it or builds an error answer through OnError. The static m_ReqTime table,
 * keyed by request type name, blocks a second call of the same type until the first one's handler
 * runs or its failure is handled. Its timestamp also forms the NetworkHistory key that links each
 * request to its answer. The rest are coroutine delay helpers and timestamped logging.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using sg.protocol;
using Thrift.Protocol;
using Thrift.Transport;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

/*******************************************************************************
 * 클래스 : TsNetworkManagerSGT
 * 내용   : 기존 네트워크 프레임워크를 Thrift 기반으로 바꾸기 위한 네트워크 매니저.
 ******************************************************************************/
public class TsNetworkManagerSGT : TsMonoSingleton<TsNetworkManagerSGT>
{
    static string ApiPageName = "thrift";

    static string m_sAccessToken = "tapsonicbeat-editor_login_accesstoken";
    /// <summary>
    /// Write-only; the value is sent as the access_token field of every later request form.
    /// </summary>
    public static string AccessToken { set { m_sAccessToken = value; ; } }

    /// <summary>
    /// Maps a request type name to the time its pending call began. It is static, so every caller
    /// shares it, and an entry exists only from SetReqTime until ClearReqTime.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, System.DateTime> m_ReqTime = new System.Collections.Generic.Dictionary<string, System.DateTime>();

    public override void OnInitialize()
    {
        SetDontDestroy();
    }

    /// <summary>
    /// Returns DateTime.MinValue when no call of this type is pending, so a key built after
    /// ClearReqTime no longer matches the one built when the request was sent.
    /// </summary>
    public DateTime GetRequestTime(string req)
    {
        if( !m_ReqTime.ContainsKey(req) )
        {
            return System.DateTime.MinValue;
        }

        return m_ReqTime[req];
    }

    /// <summary>
    /// The current local time as text in the current culture, then a colon and the millisecond
    /// part; for example, a time at 250 ms ends in ":250".
    /// </summary>
    public string GetNowTimeMillisecond()
    {
        return string.Format("{0}:{1}", DateTime.Now, DateTime.Now.Millisecond);
    }

    /// <summary>
    /// Returns true only when no call with this name is pending. On a repeat, it keeps the pending
    /// call's time, which that call's history key is built from, and returns false.
    /// </summary>
    static bool SetReqTime(string req)
    {
        if (!m_ReqTime.ContainsKey(req))
        {
            m_ReqTime[req] = System.DateTime.Now;
            return true;
        }
        else
        {
            TimeSpan ts = DateTime.Now - m_ReqTime[req];

            string msg = "Same " + req + " in " + ts.TotalSeconds + " seconds";

            if (ts.TotalSeconds > 5)
            {
                Debug.LogWarning(msg);
            }
            else
            {
                Debug.LogWarning(msg);
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing when no entry exists, so both the handler wrapper and the failure path may
    /// clear the same request.
    /// </summary>
    static void ClearReqTime(string req)
    {
        if (m_ReqTime.ContainsKey(req))
        {
            m_ReqTime.Remove(req);
        }
    }

    /// <summary>
    /// Always returns true; a duplicate call is reported instead by running ansHandler at once with
    /// an error answer.
    /// </summary>
    public bool SendReq<Req, Ans>(Req req, System.Action<Ans> ansHandler, eLanguage _eLanguage = eLanguage.None, bool _isOpenPopup = false)
        where Req : TBase
        where Ans : TBase, new()
    {
        string encodedMsg = Serialize(req);

        // 라우터 서버 전용에서 api 서버로 변경함.
        string apiserv = SGT.Router.APIServer;

        SendToApiServer<Req, Ans>(apiserv, encodedMsg, ansHandler, _eLanguage, _isOpenPopup);

        return true;
    }

    /// <summary>
    /// Same flow as SendReq, but posts to the given base URL instead of SGT.Router.APIServer.
    /// </summary>
    public bool SendReqForRouter<Req, Ans>(Req req, System.Action<Ans> ansHandler, string _strRouterURL, eLanguage _eLanguage = eLanguage.None, bool _isOpenPopup = false)
        where Req : TBase
        where Ans : TBase, new()
    {
        string encodedMsg = Serialize(req);

        // 라우터 서버 전용에서 api 서버로 변경함.
        string apiserv = _strRouterURL;
        SendToApiServer<Req, Ans>(apiserv, encodedMsg, ansHandler, _eLanguage, _isOpenPopup);

        return true;
    }

    private void SendToApiServer<Req, Ans>(string url, string encodedMsg, System.Action<Ans> ansHandler, eLanguage _eLanguage = eLanguage.None, bool _isOpenPopup = false)
        where Req : TBase
        where Ans : TBase, new()
    {
        // The retry closure captures these copies before url is rewritten below; capturing url
        // itself would make a retry append the package and type path a second time.
        string const_retry_url = url;
        string const_encodedMsg = encodedMsg;
        System.Action retry = () =>
        {
            SendToApiServer<Req, Ans>(const_retry_url, const_encodedMsg, ansHandler, _eLanguage, _isOpenPopup);
        };

        WWWForm form = new WWWForm();

        string packageName = typeof(Req).Namespace;     // ex) sg.protocol
        string reqId = typeof(Req).Name;

        // The call field is the request type's simple name; for example, a class named LoginReq
        // sends call=LoginReq.
        form.AddField("call", reqId);
        form.AddField("tapsonic_data", encodedMsg);
        form.AddField("access_token", m_sAccessToken);
        form.AddField("Cache-Control", "no-cache");
        if (_eLanguage == eLanguage.None)
        {
            url = string.Format("{0}/{1}/{2}/", url, packageName, reqId);
        }
        else
        {
            url = string.Format("{0}/{1}/{2}/{3}/", url, packageName, reqId, _eLanguage.ToString().ToLower());
        }

        if (SetReqTime(reqId))
        {
            // Wraps the handler so the pending entry is cleared before the caller's code runs, and
            // a handler that sends the same request type again is not rejected as a duplicate.
            System.Action<Ans> temp_ansHandler = (Ans ans) =>
            {
                ClearReqTime(reqId);
                ansHandler(ans);
            };

            // 네트워크 접속 시도 시 철회를 위해 현재 시간을 표시하는 인자.
            string _strNowTime = GetNowTimeMillisecond();
            form.AddField("current_time", _strNowTime);
            // The history key is the type name followed by the DateTime just stored by SetReqTime;
            // WaitForRequest rebuilds the same key for SetAnswer while the entry still exists.
            NetworkHistory.SetRequest(reqId + GetRequestTime(reqId), reqId, _strNowTime);

            StartCoroutine(WaitForRequest(new WWW(url, form), temp_ansHandler, retry, reqId, _isOpenPopup));
        }
        else
        {
            // Duplicate path: no request is sent, and the answer with code 9999 reaches ansHandler
            // synchronously, before SendToApiServer returns.
            common.errorRetCode errorRetCode = new common.errorRetCode();
            errorRetCode.Code = 9999;
            errorRetCode.Errmsg = "client duplicate api call";

            Ans ans = new Ans();
            // Every Ans type needs a public Error property with a public setter that accepts
            // errorRetCode; otherwise GetProperty or GetSetMethod yields null and this line
            // throws.
            System.Reflection.MethodInfo errorSetter = typeof(Ans).GetProperty("Error").GetSetMethod();
            errorSetter.Invoke(ans, new object[] { errorRetCode });

            ansHandler(ans);
        }
    }

    private void PostWWW<Ans>(string reqId, string url, WWWForm form, System.Action<Ans> handler, int retryCnt = 0)
        where Ans : TBase, new()
    {
        System.Action retryAction = () =>
        {
            PostWWW(reqId, url, form, handler);
        };

        System.Action<string> onAns = (text) =>
        {
            Ans ans = Deserialize<Ans>(text);

            if (null == ans)
            {
                Log("onAns null: " + reqId);
            }
            else
            {
                Log("onAns Success: " + reqId);
                handler(ans);
            }

            RemDebugString(reqId);
        };

        AddDebugString(reqId);
    }

    /// <summary>
    /// Builds an Ans that holds only an error code and message. For code -1 with a popup requested,
    /// it shows the retry popup with againSend and does not call handler; in every other case
    /// handler receives the error answer.
    /// </summary>
    void OnError<Ans>(int errorCode, string errorMsg, System.Action<Ans> handler, System.Action againSend = null, bool _isOpenPopup = false)
        where Ans : TBase, new()
    {
        common.errorRetCode errorRetCode = new common.errorRetCode();
        errorRetCode.Code = errorCode;
        errorRetCode.Errmsg = errorMsg;

        Ans ans = new Ans();
        System.Reflection.MethodInfo errorSetter = typeof(Ans).GetProperty("Error").GetSetMethod();
        errorSetter.Invoke(ans, new object[] { errorRetCode });
        if (errorCode == -1)
        {
            if (_isOpenPopup == true)
            {
                // Tries to bring up the main UI first; if it still does not exist, no popup opens
                // and no handler runs.
                if (TsUIMainManagerSGT.Exists == false)
                {
                    SGT.Main.ActivateUIMain();
                }

                if (TsUIMainManagerSGT.Exists == true)
                {
                    SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry,
                                                  eSystemStringType.Network_Check_Network_Common,
                                                  againSend);
                }
            }
            else
            {
                handler(ans);
            }
        }
        else
        {
            handler(ans);
        }
    }

    public static string Serialize(TBase reqMsg)
    {
        // Starts at 100 KB capacity and grows if the struct is larger; the transport has no input
        // stream, so it only writes.
        MemoryStream stream = new MemoryStream(1024 * 100);
        TStreamTransport transport = new TStreamTransport(null, stream);
        TBinaryProtocol protocol = new TBinaryProtocol(transport);

        reqMsg.Write(protocol);

        // ToArray copies only the written bytes, not the unused capacity.
        byte[] buf = ZipHelper.Zip(stream.ToArray());

        string encodedMsg = Convert.ToBase64String(buf);

        return encodedMsg;
    }

    public static T Deserialize<T>(string base64EncodedMessage)
        where T : TBase, new()
    {
        // A reply that starts with this marker holds BZip2 data in Base64 after it; any other
        // reply is plain Base64 that is handed to ZipHelper.Unzip.
        string compress = "$$compressed$$";
        byte[] data = null;

        try
        {
            // A reply shorter than the marker makes Substring throw, and bad Base64 throws
            // FormatException; only TProtocolException is caught here, so those exceptions reach
            // the caller.
            if (base64EncodedMessage.Substring(0, compress.Length) == compress)
            {
                byte[] buf = Convert.FromBase64String(base64EncodedMessage.Substring(compress.Length));

                MemoryStream input = new MemoryStream(buf);
                BZip2InputStream s = new BZip2InputStream(input);
                MemoryStream output = new MemoryStream();

                byte[] _data = new byte[4096];
                // Reads in 4096-byte chunks until Read returns 0 at the end of the stream.
                while (true)
                {
                    int size = s.Read(_data, 0, _data.Length);
                    if (size > 0)
                        output.Write(_data, 0, size);
                    else
                    {
                        output.Flush();
                        break;
                    }
                }

                s.Close();
                data = output.ToArray();
                output.Close();
            }
            else
            {
                data = Convert.FromBase64String(base64EncodedMessage);
                data = ZipHelper.Unzip(data);
            }

            MemoryStream stream = new MemoryStream(data);
            TStreamTransport transport = new TStreamTransport(stream, null);
            TBinaryProtocol protocol = new TBinaryProtocol(transport);
    
            T reader = new T();
            reader.Read(protocol);
            return reader;
        }
        catch (TProtocolException e)
        {
            LogError("Deserialize Exception e :" + e.ToString());
    
            // For a reference-type T this is null, which callers treat as an invalid message.
            return default(T);
        }
    }

    public void InvokeNextFrame(System.Action action)
    {
        StartCoroutine(_InvokeDelegate(action, 0));
    }

    public void Invoke(System.Action action, float delay)
    {
        StartCoroutine(_InvokeDelegate(action, delay));
    }

    IEnumerator _InvokeDelegate(System.Action action, float delay)
    {
        // A zero delay waits exactly one frame; any other value waits that many seconds of scaled
        // time through WaitForSeconds.
        if (delay == 0)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }

        action();
    }

    /// <summary>
    /// Request names added by AddDebugString and removed by RemDebugString, used only for log
    /// output.
    /// </summary>
    List<string> m_debug_str = new List<string>();

    void AddDebugString(string str)
    {
        Log("Debug_str add: " + str);

        m_debug_str.Add(str);
    }

    void RemDebugString(string str)
    {
        // Remove drops only the first match, so a name added twice stays listed once.
        m_debug_str.Remove(str);

        string strSum = string.Empty;

        m_debug_str.ForEach((str2) =>
        {
            strSum += "  [" + str2 + "]";
        });

        Log("debug_str remove : " + str);
        Log("debug_str 남아있는 스트링: " + strSum);
    }

    static string GetTimeStamp()
    {
        string timestamp = System.DateTime.Now.ToString("HH:mm:ss.fff");

        // Unity's console renders the color tag as rich text.
        return "<color=green>[" + timestamp + "] LogNetworkManager</color>: ";
    }

    /// <summary>
    /// When a context object is given, the Unity console can select it from the log entry.
    /// </summary>
    public static void Log(object obj, UnityEngine.Object context = null)
    {
        if (context == null)
        {
            Debug.Log(GetTimeStamp() + obj);
        }
        else
        {
            Debug.Log(GetTimeStamp() + obj, context);
        }
    }

    public static void LogError(object obj, UnityEngine.Object context = null)
    {
        if (context == null)
        {
            Debug.LogError(GetTimeStamp() + obj);
        }
        else
        {
            Debug.LogError(GetTimeStamp() + obj, context);
        }
    }

    public static void LogWarning(object obj, UnityEngine.Object context = null)
    {
        if (context == null)
        {
            Debug.LogWarning(GetTimeStamp() + obj);
        }
        else
        {
            Debug.LogWarning(GetTimeStamp() + obj, context);
        }
    }

    IEnumerator WaitForRequest<Ans>(WWW www, System.Action<Ans> handler, System.Action retry, string reqID = "", bool _isOpenPopup = false)
        where Ans : TBase, new()
    {
        // Polls once per frame. The 7-second limit is summed from Time.deltaTime, so it is
        // measured in scaled time and never expires while timeScale is 0.
        float timer = 0.0f;
        bool failed = false;
        while (false == www.isDone)
        {
            if (timer > 7.0f)
            {
                failed = true;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }

        // A timeout and an HTTP error are handled the same way apart from the message text; the
        // waiting indicator is turned off first.
        if (failed || null != www.error)
        {
            if (TsUIMainManagerSGT.Exists == false)
            {
                SGT.Main.ActivateUIMain();
            }

            if (TsUIMainManagerSGT.Exists == true)
            {
                SGT.UIMain.ActivateWaiting(false);
            }

            string msg = failed == true ? "timeout" : www.error;

            // Debug 용
            Debug.LogFormat("[TsNetworkManagerSGT-error msg] {0}", msg);

            // With a popup, the handler is not called; choosing retry resends the same encoded
            // data through SendToApiServer.
            if (_isOpenPopup == true)
            {
                if (failed == true)
                {
                    if (TsUIMainManagerSGT.Exists == true)
                    {
                        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry,
                                                      eSystemStringType.Network_Check_Network_Common,
                                                      retry);
                    }
                }
                else
                {
                    if (TsUIMainManagerSGT.Exists == true)
                    {
                        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry,
                                                      eSystemStringType.Network_Check_Network_Common,
                                                      retry);
                    }
                }
            }
            else
            {
                OnError(-1, msg, handler, retry, _isOpenPopup);
            }
            // Cleared on every failure so that a retry, or a later call of this type, passes
            // SetReqTime instead of getting the duplicate error 9999.
            ClearReqTime(reqID);
        }
        else
        {
            // 네트워크 응답 시간 전송.
            NetworkHistory.SetAnswer(reqID + GetRequestTime(reqID), GetNowTimeMillisecond());

            Ans ans = default(Ans);
            // Catches the Substring and Base64 exceptions that Deserialize lets through.
            try
            {
                ans = Deserialize<Ans>(www.text);
            }
            catch (Exception e)
            {
                LogError("Deserialize Exception e :" + e.ToString());
            }

            if (null == ans)
            {
                // No popup flag is passed here, so handler always receives the
                // kInvalidMessageFormat error, and the wrapper clears the pending entry.
                OnError(sg.protocol.error.errorConstants.kInvalidMessageFormat, string.Empty, handler, retry);
            }
            else
            {
                handler(ans);
            }
        }

        // After a timeout the request may still be running, so it is disposed only once it is
        // done.
        if (www.isDone)
        {
            www.Dispose();
        }
        www = null;
    }
}
