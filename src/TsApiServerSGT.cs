/*
 * Sends Thrift request objects to the game server and passes every answer through shared
 * maintenance and error-code handling before the caller's callbacks run. Most public Req methods
 * build a request and hand it to SendReq, which does not send at once. It stores the send as a
 * reserved action and runs the connect sequence: NE login, the init request through the router,
 * the registered-user check, join if needed, login, and, outside the patch scene, a cache uptime
 * check. Each sequence step stores the same three reserved actions in shared fields, and its
 * callback reads them back to start the next step. When the sequence completes, the renewal action
 * runs before the reserved send, and a failing step runs the reserved error action instead.
 */
using Thrift.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
    /// <summary>
    /// Shared by GetStartTime and GetEndTime for log timing; each GetStartTime call overwrites it,
    /// so GetEndTime measures from the most recent start, whichever request set it.
    /// </summary>
    float m_fStartTime;

    // Reserv Action
    System.Action m_OnReservRenewalAction;
    /// <summary>
    /// Together with the renewal action above, these hold the pending work of the connect sequence.
    /// Every _Seq step stores them again via SetReservAction and reads them back in its callback.
    /// OnRecvReservAction and OnErrorReservAction each clear an action after running it once.
    /// </summary>
    System.Action m_OnReservAction;
    System.Action m_OnReservErrorAction;

    /// <summary>
    /// 만약 체크가 미비할 경우를 대비해 서버 컨넥션 과정중 true.
    /// 서버에서 도른 에러메세지 팝업 뿐만아니라 내부적 에러 또한 에러처리 가능.
    /// 서버에서 날라온 에러리턴에 false일 경우 null처리
    /// </summary>
    bool m_bConnectSequence;

    /// <summary>
    /// 서버 유저 등록 체크
    /// </summary>
    bool m_bCheckRegisteredUser;

    /// <summary>
    /// 서버 유저 등록 여부 체크
    /// </summary>
    bool m_bRegisteredUser;

    /// <summary>
    /// 서버 로그인 여부 체크
    /// </summary>
    bool m_bHasUserLogin;

    /// <summary>
    /// 유저 조인 타입 값 PM: 풀버전, PMT: 테스트, PP: PP가입자, GUEST: 게스트 값.
    /// </summary>
    eJoinType m_eJoinType;

    /// <summary>
    /// PPLogin여부
    /// </summary>
    bool m_bIsPPGuestLogin;

    /// <summary>
    /// 업타임 값.
    /// </summary>
    int m_iUptime;


    // Req Ans Data
    main.initReturn m_initReturn;
    main.mainReturn m_mainReturn;
    user.userLoginReturn m_checkUserLoginReturn;
    user.userJoinReturn m_userJoinReturn;
    user.userLoginReturn m_userLoginReturn;
    music.getCacheReturn m_getCacheReturn;
    user.setUserGPReturn m_setUserGPReturn;
    user.subtractUserGPReturn m_subtractUserGPReturn;
    rank.getRankMainReturn m_getRankMainReturn;       
    rank.getCountryRankReturn m_getCountryRankReturn; 
    rank.getCountryMyRankReturn m_getCountryMyRankReturn;
    rank.getTotalCountryRankReturn m_getTotalCountryRankReturn;
    rank.getMastersRankReturn m_getMastersRankReturn;
    main.newStoreListReturn m_newStoreListReturn;
    main.storeListReturn m_storeListReturn;
    main.moreGamesReturn m_moreGamesReturn;
    user.getChoiceUserReturn m_getChoiceUserReturn;
    user.userPurchaseReturn m_userPurchaseReturn;

    music.getReviewPointReturn m_getReviewPointReturn;

    rank.getTotalMusicRankReturn m_getTotalMusicRankReturn;
    main.avatarListReturn m_avatarListReturn;
    user.updateAvatarReturn m_updateAvatarReturn;
    main.getLocalPushReturn m_localPushListReturn;
    tour.tourMainReturn m_tourMainReturn;
    post.getPostReturn m_postReturn;
    post.getPostTimeReturn m_getPostTimeReturn;
    multi.getServerListReturn m_getServerListReturn;
    multi.channelList m_currentChannelInfo;
    store.storeNoticeReturn m_storeNoticeReturn;
    user.getAllPointReturn m_getAllPointReturn;
    user.itemPurchaseReturn m_itemPurchaseReturn;
    user.getDiamondBonusReturn m_getDiamondBonusReturn;
    main.titleListReturn m_titleListReturn;
    user.userTitleListReturn m_userTitleListReturn;
    user.getProfileReturn m_getProfileReturn;
    user.getProfileMusicReturn m_getProfileMusicReturn;
    main.getCollectionReturn m_getCollectionDataReturn;
    user.getUserCollectionReturn m_getUserCollectionReturn;
    user.updateUserTitleReturn m_updateUserTitleReturn;

    eventMode.getEventMainReturn                m_getEventMainReturn;
    eventMode.getEventRankReturn                m_getEventRankReturn;
    /// <summary>
    /// Three fields share the getEventRankReturn type, so rank answers for different views can be
    /// held side by side; the getEventRank OnRecv below writes only through the GetEventRankReturn
    /// property.
    /// </summary>
    eventMode.getEventRankReturn                m_getEventRankReturn_MyRank;
    eventMode.getEventRankReturn                m_getEventRankReturn_Top100;
    eventMode.eventRewardListReturn             m_eventRewardListReturn;

    user.updateScoreReturn m_updateScoreReturn;
    user.getTransferIdReturn m_getTransferIdReturn;
    user.transferUserReturn m_transferUserReturn;

    // NE, PP SSO Login Reserv
    System.Action m_OnRecvPPLogin;
    System.Action m_OnErrorPPLogin;
    bool m_bUseOpenPopup_PPLogin = false;
    System.Action m_OnRecvNELogin;
    System.Action m_OnErrorNELogin;
    bool m_bUseOpenPopup_NELogin = false;
    string m_strActiveUserLogURL = "https://log-api.example/prod/ppglgs";
    string m_strActionType = "LOGIN_LOG";

    string m_strNELoginResult = string.Empty;

    int m_iAppID = 0;
    int m_iUserSeq = -1;
    string m_strUserID = string.Empty;
    string m_strBBMID = string.Empty;
    string m_strFacebookID = string.Empty;
    string m_strPmangPlusID = string.Empty;
    string m_strPmangPlusIDConflicted = string.Empty;
    string m_strNEIDConflicted = string.Empty;
    string m_strFacebookAccessToken = string.Empty;
    string m_strPmangPlusAccessToken = string.Empty;

    // Module : IAP
    Dictionary<int, List<store.itemStoreListRetDataInfo>> m_itemStoreList = new Dictionary<int, List<store.itemStoreListRetDataInfo>>();
    Dictionary<string, string> m_dicStorePriceList = new Dictionary<string, string>();

    public TsApiServerSGT()
    {

    }

    /// <summary>
    /// Stores Time.realtimeSinceStartup, which is real time unaffected by time scale, in
    /// m_fStartTime and returns it, so request logs print the start and GetEndTime can later
    /// subtract it.
    /// </summary>
    float GetStartTime()
    {
        m_fStartTime = Time.realtimeSinceStartup;
        return m_fStartTime;
    }

    float GetEndTime()
    {
        // Elapsed seconds since the last GetStartTime; for example, a start of 12.5 and a current
        // value of 13.1 give 0.6.
        float fProssedTime = Time.realtimeSinceStartup - m_fStartTime;

        return fProssedTime;
    }

    public override void OnInitialize()
    {
        SetDontDestroy();
    }

    /// <summary>
    /// Index n holds n tab characters, from 0 to 6, used to indent yellow rich-text log lines.
    /// </summary>
    string[] tabs_ = new string[] { "", "\t", "\t\t", "\t\t\t", "\t\t\t\t", "\t\t\t\t\t", "\t\t\t\t\t\t" };
    string bc_ = "<color=yellow>";
    string ec_ = "</color>";
    void IndentLog(int level, string msg)
    {
        // Caps deep levels at the last entry, so level 9 becomes Min(9, 6) = 6 and prints six tabs
        // instead of indexing past the array.
        level = System.Math.Min(level, tabs_.Length - 1);
        TsUtil.Log(bc_ + tabs_[level] + msg + ec_);
    }

    /// <summary>
    /// DateTime을 가져온다.
    /// </summary>
    public DateTime GetRequestTime(string req)
    {
        return SGT.Network.GetRequestTime(req);
    }


    /// <summary>
    /// Wraps a send in the connect sequence: the actual network send becomes the reserved action.
    /// It runs only after NE login, init, registration check, join and login have completed, or
    /// synchronously at the end of ReqWithConnectSequence when all of them are already done. The
    /// optional renewal action runs just before it, and callers use it to refresh user fields that
    /// the login may have changed.
    /// </summary>
    void SendReq<Req, Ans>(Req req, System.Action<Req, Ans> ansHandler, System.Action<Req, common.errorRetCode> errHandler, bool _isOpenPopup, eLanguage _eLanguage = eLanguage.None, System.Action _onReservRenewalAction = null)
        where Req : TBase, new()
        where Ans : TBase, new()
    {
        // Captures req and both handlers; the request object is the same instance the caller's
        // renewal action mutates, so refreshed fields are what gets sent.
        System.Action ReservAction = () =>
        {
            SendReqAfterConnectSequence<Req, Ans>(req, ansHandler, errHandler, _eLanguage, _isOpenPopup);
        };


        System.Action ReservErrorAction = () =>
        {
            // If any sequence step fails, the caller's error handler still fires, but with a
            // built-up code of -1 and an empty message rather than a server error.
            common.errorRetCode err = new common.errorRetCode();
            err.Code = -1;
            err.Errmsg = string.Empty;
            errHandler(req, err);
        };

        ReqWithConnectSequence(ReservAction, _onReservRenewalAction, ReservErrorAction);
    }

    /// <summary>
    /// Sends without checking login state; the answer first goes through OnMsgAns, so maintenance
    /// and common error codes are handled before ansHandler or errHandler.
    /// </summary>
    void SendReqAfterConnectSequence<Req, Ans>(Req req, System.Action<Req, Ans> ansHandler, System.Action<Req, common.errorRetCode> errHandler, eLanguage _eLanguage = eLanguage.None, bool _isOpenPopup = false)
        where Req : TBase, new()
        where Ans : TBase, new()
    {
        // net 패킷 수신 후 오브젝트를 가져와 실행시켜 callback.
        System.Action<Ans> ansWrapper = (Ans ans) =>
        {
            OnMsgAns<Req, Ans>(req, ans, ansHandler, errHandler);
        };

        SGT.Network.SendReq<Req, Ans>(req, ansWrapper, _eLanguage, _isOpenPopup);
    }

    /// <summary>
    /// Like SendReqAfterConnectSequence but addressed to the given router URL; ReqRequest uses it
    /// for init, which is itself a step of the connect sequence.
    /// </summary>
    void SendReqForRouter<Req, Ans>(Req req, System.Action<Req, Ans> ansHandler, System.Action<Req, common.errorRetCode> errHandler, string _strRouterURL, eLanguage _eLanguage = eLanguage.None, bool _isOpenPopup = false)
        where Req : TBase, new()
        where Ans : TBase, new()
    {
        // net 패킷 수신 후 오브젝트를 가져와 실행시켜 callback.
        System.Action<Ans> ansWrapper = (Ans ans) =>
        {
            OnMsgAns<Req, Ans>(req, ans, ansHandler, errHandler, _isOpenPopup);
        };

        SGT.Network.SendReqForRouter<Req, Ans>(req, ansWrapper, _strRouterURL, _eLanguage, _isOpenPopup);
    }

    void OnMsgAns<Req, Ans>(Req req, Ans ans, System.Action<Req, Ans> ansHandler, System.Action<Req, common.errorRetCode> errHandler, bool _isOpenPopup = false)
        where Ans : TBase
    {
        // 점검중 처리 공통화
        System.Type ansType = typeof(Ans);
        // Because Ans is constrained only to TBase, the Maintenance and Error members are looked
        // up by name through reflection, so every answer type used here must expose public
        // properties with exactly those names.
        common.maintenanceData maintenance = (common.maintenanceData)ansType.GetProperty("Maintenance").GetGetMethod().Invoke(ans, null);
        // Maintenance takes priority: a maintenance answer never reaches ansHandler or errHandler,
        // even when its error code is 0.
        if (OnMaintenance<Req>(req, maintenance))
            return; // 메시지 처리 중단

        // 에러코드 공통화
        common.errorRetCode ret = (common.errorRetCode)ansType.GetProperty("Error").GetGetMethod().Invoke(ans, null);
        // A Code of 0 means success; any other value goes through the common handling first, and
        // the codes it handles (900, 999, 1000) stop there; the others go on to the caller's error
        // handler.
        if (ret.Code == 0)
        {
            ansHandler(req, ans);
        }
        else
        {
            // resultHandler 호출 중단
            if (OnErrorCommon<Req>(req, ret, false))
            {
                return;      // 메시지 처리 중단
            }
            else
            {
                errHandler(req, ret);
                return;      // 메시지 처리 중단
            }
        }
    }

    /// <summary>
    /// Called When Recv Maintenance Error
    /// </summary>
    /// <param name="req"></param>
    /// <param name="maintenance"></param>
    /// <returns></returns>
    bool OnMaintenance<Req>(Req req, common.maintenanceData maintenance)
    {
        // No maintenance block, or any code other than 1, lets normal processing continue; for
        // example, Code 0 returns false here.
        if (maintenance == null || maintenance.Code != 1/*점검중(1)*/)
            return false;

        // The popup's only action quits the application, so a maintenance answer ends the session.
        System.Action onClick = () =>
        {
            TsUtil.Quit();
        };

        SGT.UIMain.OpenPopup(ref maintenance, onClick);
        return true;  // 점검시스템 핸들링 종료
    }


    /// <summary>
    /// 에러코드별 처리, 공통일경우 처리 후 return true
    /// </summary>
    /// <param name="req"></param>
    /// <param name="err"></param>
    /// <returns></returns>
    bool OnErrorCommon<Req>(Req req, common.errorRetCode err, bool _isOpenPopup = false)
    {
        // Every error is logged, including codes the switch below does not handle.
        TsUtil.LogError("Api Server Error. ReqMsg : " + req.GetType().Name + "\n\t Error : " + err.ToString() + "\n\t 에러코드 : " + err.Errmsg);

        switch (err.Code)
        {
            case 900:
                {
                    // Without a UI main manager no popup is shown, yet true is still returned, so
                    // the error counts as handled and the caller's error handler is not reached.
                    if (TsMonoSingleton<TsUIMainManagerSGT>.Exists)
                    {
                        SGT.UIMain.OpenPopup(ref err, TsUtil.Quit);
                    }                    
                }
                return true;
            // Handled the same way as 900: a quit popup when the UI exists, and true in either
            // case.
            case 999:
                {
                    if (TsMonoSingleton<TsUIMainManagerSGT>.Exists)
                    {
                        SGT.UIMain.OpenPopup(ref err, TsUtil.Quit);
                    }
                }
                return true;
            // Unlike 900 and 999, this case brings up the UI main first if needed, so the update
            // popup can appear even before the UI manager exists.
            case 1000:
                {
                    OpenPopupForceUpdate(ref err);
                }
                return true;
        }

        // Any other code, such as 998, returns false and is left to the caller's error handler.
        return false;
    }

    void OpenPopupForceUpdate(ref common.errorRetCode err)
    {
        // The existence check runs twice: first to activate the UI main when it is absent, then to
        // confirm the manager now exists before opening the popup.
        if (TsMonoSingleton<TsUIMainManagerSGT>.Exists == false)
            SGT.Main.ActivateUIMain(true);

        if (TsMonoSingleton<TsUIMainManagerSGT>.Exists)
        {
            // The popup's action opens the store instead of quitting, as 900 and 999 do.
            var OpenStoreURL = new System.Action(SGT.Global.OpenStore_TWC_Zenvalor);
            SGT.UIMain.OpenPopup(ref err, OpenStoreURL);
        }
    }

    /// <summary>
    /// 유저 치트
    /// </summary>
    public void ReqChangeUser(string _strChangeUUID, System.Action<user.changeUserReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup)
    {
        TsUtil.Log("[ReqChangeUser] " + GetStartTime());

        user.changeUser req = new user.changeUser();
        req.Call = req.GetType().Name;
        req.Data = new user.changeUserDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        req.Data.Change_uuid = _strChangeUUID;

        req.Data.Type = "1";

        Debug.LogFormat("[ReqChangeUser] {0}", req.Data);

        // Runs just before the send once the connect sequence finishes. It copies the current
        // sequence number, ID, UUID and device UUID into the same request object, because a join
        // or login inside the sequence may have changed them after the request was built.
        System.Action ReconnectAction = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        // Success records through OnRecv first, then calls the caller's callback. Errors that
        // reach here are either codes OnMsgAns left unhandled or the -1 from a failed sequence;
        // they are checked with OnErrorCommon once more before onError.
        SendReq<user.changeUser, user.changeUserReturn>(req, (user.changeUser r, user.changeUserReturn a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (user.changeUser r, common.errorRetCode e) =>
        {
            if (OnErrorCommon<user.changeUser>(r, e))
                return;
            onError(e, _bUseOpenPopup);
        }, _bUseOpenPopup, SGT.Global.Language, ReconnectAction);
    }

    /// <summary>
    /// Only logs elapsed time and the answer; nothing is stored for changeUser.
    /// </summary>
    public void OnRecv(user.changeUser req, user.changeUserReturn data)
    {
        TsUtil.Log("[ReqChangeUser-OnRecv] " + GetEndTime());
        Debug.LogFormat("[ReqChangeUser-OnRecv] {0}", data);
    }

    /// <summary>
    /// 유저 선택
    /// </summary>
    public void ReqGetChoiceUser(string _strChoiceUUID, System.Action<user.getChoiceUserReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true, bool _bConnectSequence = false)
    {
        TsUtil.Log("[ReqGetChoiceUser] " + GetStartTime());
        user.getChoiceUser req = new user.getChoiceUser();
        req.Call = req.GetType().Name;
        req.Data = new user.getChoiceUserDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        req.Data.Choice_uuid = _strChoiceUUID;

        System.Action ReservAction = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        // The default path runs the full connect sequence; true sends at once without it, and the
        // private overload below passes true.
        if (_bConnectSequence == false)
        {
            SendReq<user.getChoiceUser, user.getChoiceUserReturn>(req, (user.getChoiceUser r, user.getChoiceUserReturn a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (user.getChoiceUser r, common.errorRetCode e) =>
            {
                if (OnErrorCommon<user.getChoiceUser>(r, e))
                    return;
                onError(e, _bUseOpenPopup);
            }, _bUseOpenPopup, SGT.Global.Language, ReservAction);
        }
        else
        {
            // This branch has no renewal step, so the request carries the user fields as they were
            // when it was built.
            SendReqAfterConnectSequence<user.getChoiceUser, user.getChoiceUserReturn>(req, (user.getChoiceUser r, user.getChoiceUserReturn a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (user.getChoiceUser r, common.errorRetCode e) =>
            {
                if (OnErrorCommon<user.getChoiceUser>(r, e))
                    return;
                onError(e, _bUseOpenPopup);
            }, SGT.Global.Language);
        }
    }

    public void OnRecv(user.getChoiceUser req, user.getChoiceUserReturn data)
    {
        TsUtil.Log("[ReqGetChoiceUser-OnRecv] " + GetEndTime());
        // Because each lambda calls OnRecv before the caller's callback, the answer is already
        // stored through GetChoiceUserReturn when onRecv runs.
        GetChoiceUserReturn                     = data;
        Debug.LogFormat("[ReqGetChoiceUser-OnRecv] {0}", data);
    }

    /// <summary>
    /// Replaces all three reserved actions together, so the stored actions of a step always belong
    /// to the same request.
    /// </summary>
    void SetReservAction(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _OnReservErrorAction)
    {
        m_OnReservRenewalAction = _onReservRenewalAction;
        m_OnReservAction = _onReservAction;
        m_OnReservErrorAction = _OnReservErrorAction;
    }

    /// <summary>
    /// Renewal runs before the reserved action so the send uses refreshed data. Each is nulled
    /// after running, so a second call does nothing until new actions are stored. The error action
    /// is left in place until the next SetReservAction overwrites it.
    /// </summary>
    void OnRecvReservAction()
    {
        if (m_OnReservRenewalAction != null)
        {
            m_OnReservRenewalAction();
            m_OnReservRenewalAction = null;
        }


        if (m_OnReservAction != null)
        {
            m_OnReservAction();
            m_OnReservAction = null;
        }
    }

    /// <summary>
    /// Matches the (errorRetCode, bool) onError shape of the Req methods; it runs the stored error
    /// action once and clears it, without reading either argument.
    /// </summary>
    void OnErrorReservAction(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        if (m_OnReservErrorAction != null)
        {            
            m_OnReservErrorAction();
            m_OnReservErrorAction = null;
        }
    }

    /// <summary>
    /// Same as OnErrorReservAction but without parameters, matching the error callback that
    /// ReqNELogin takes.
    /// </summary>
    void OnErrorReservActionWithPP()
    {
        if (m_OnReservErrorAction != null)
        {            
            m_OnReservErrorAction();
            m_OnReservErrorAction = null;
        }
    }

    void ActivateConnectSequence(bool _bActive)
    {        
        m_bConnectSequence = _bActive;
    }


    /// <summary>
    /// 리저브된 액션이 필요시 시퀀스 단위로 리저브.
    /// 경우에따라 NE 로그인도리저브.
    /// 경우에 따라 NE 로그인 불필요시 패스.(1안)
    /// 경우에 따라 NE 로그인 불필요시 시퀀스를 미리 리저브해서 실행시켜도 됨.(2안)
    /// </summary>
    public void ReqWithConnectSequence(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        // 컨넥션 시퀀스 시작 세팅.
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
        // The flag stays true while steps run, and the check, join and login steps forward it to
        // their requests. It is cleared only where the sequence completes: below, after
        // patch-scene login, after the cache check and after a cache error.
        ActivateConnectSequence(true);

        // 1. NE 계정 체크(1안)
        if (SGT.NE2.IsLogin == false)
        {
            //NE ReserveLoginCallback을 만든다.즉 내Api서버 요청을 넣는다.
            ReqNELogin_Seq(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
            // Each branch starts the chain at the first missing step and returns, and the
            // callbacks carry it forward. For example, with NE logged out the chain runs NE login,
            // then init, then the registration check, then login.
            return;
        }

        // 2. Request
        if (SGT.Router.RouterInitialized == false)
        {
            // With NE logged in but the router not initialized, the chain starts at init.
            ReqRequest_Seq(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
            return;
        }

        // 3. 유저 로그인
        if (SGT.NE2.IsLogin && SGT.Router.RouterInitialized)
        {
            //유저등록검색
            if (CheckRegisteredUser == false)
            {
                // Registration is still unchecked: a successful check leads straight to login, and
                // error 998 leads to join first.
                ReqCheckUserRegister_Seq(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
                return;
            }

            //유저가없으면 신규유저 등록.
            if (RegisteredUser == false)
            {
                ReqUserJoin_Seq(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
                return;
            }

            //신규유저든 구유저든 로그인 시도.
            if (HasUserLogin == false)
            {
                // Registered but not logged in: only login runs, and outside the patch scene the
                // cache check still follows before the reserved send.
                ReqUserLogin_Seq(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
                return;
            }
        }

        // Every step is already done, so the reserved send runs synchronously inside this call,
        // before ReqWithConnectSequence returns.
        ActivateConnectSequence(false);
        OnRecvReservAction();
    }

    public void ReqNELogin_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
        // On success the chain continues with init; on failure the parameterless error variant
        // runs the stored error action.
        ReqNELogin(OnRecvNELogin_Seq, OnErrorReservActionWithPP);
    }

    void OnRecvNELogin_Seq()
    {
        // Reads the actions back from the fields set by ReqNELogin_Seq, since the NE login
        // callback carries no arguments.
        ReqRequest_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);
    }
    
    public void ReqRequest_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {                     
        // RenewalAction도 서브 메시지가 연발하여 다시 들어오는 경우를 제외하고 초기화.
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
        ReqRequest(OnRecvRequest_Seq, OnErrorReservAction, false);
    }

    void OnRecvRequest_Seq(main.initReturn data)
    {
        // The init answer is not read in this callback; only its arrival moves the chain on.
        ReqCheckUserRegister_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);
    }


    public void ReqCheckUserRegister_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);        

        ReqCheckUserRegister(OnRecvCheckUserRegister_Seq, OnErrorCheckUserRegister_Seq, m_bConnectSequence);
    }

    void OnRecvCheckUserRegister_Seq(user.userLoginReturn data)
    {
        // A successful registration check means the user exists, so join is skipped and login
        // follows.
        ReqUserLogin_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);
    }

    void OnErrorCheckUserRegister_Seq(common.errorRetCode onError, bool _bUseOpenPopup)
    {
        TsUtil.Log("[OnErrorCheckUserRegister_Seq-OnError] " + GetEndTime());
        
        switch (onError.Code)
        {
            //유저 등록 정보 받음 . 가입되어있지 않음
            case 998:
                {
                    // Instead of ending the sequence, the chain continues with join, and a
                    // successful join leads on to login.
                    ReqUserJoin_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);                    
                }
                break;

            default:
                // Any other code ends the sequence through the stored error action, which for
                // SendReq reports code -1 to the caller.
                OnErrorReservAction(onError, _bUseOpenPopup);
                break;

        }//end switch
    }


    public void ReqUserJoin_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);        
        ReqUserJoin(SGT.API.JoinType, OnRecvUserJoin_Seq, OnErrorReservAction, m_bConnectSequence);
    }

    void OnRecvUserJoin_Seq(user.userJoinReturn data)
    {
        ReqUserLogin_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);
    }


    public void ReqUserLogin_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
        ReqUserLogin(OnRecvUserLogin_Seq, OnErrorReservAction, m_bConnectSequence);
    }
    
    void OnRecvUserLogin_Seq(user.userLoginReturn data)
    {
        // 패스치 씬인경우 
        if( SGT.Scene.LoadedCurrentScene == eScene.Patch )
        {
            // In the patch scene the cache check is skipped and the reserved send runs right after
            // login.
            ActivateConnectSequence(false);
            OnRecvReservAction();
        }
        // 패치씬이 아닌 다른경우 패치캐시 체크
        else
        {
            // In other scenes the cache uptime is compared first, which may lead to the patch
            // scene instead.
            ReqGetCache_Seq(m_OnReservAction, m_OnReservRenewalAction, m_OnReservErrorAction);
        }
    }

    public void ReqGetCache_Seq(System.Action _onReservAction, System.Action _onReservRenewalAction, System.Action _onReservErrorAction)
    {
        Debug.LogFormat("[{0}][ReqGetCache]", this);
        SetReservAction(_onReservAction, _onReservRenewalAction, _onReservErrorAction);
        ReqGetCache(eMusicCacheType.All, OnRecvGetCache_Seq, OnError_GetCache_Seq, false, true);
    }

    void OnRecvGetCache_Seq(music.getCacheReturn data)
    {
        int iLocalUptime = SGT.Data.Load_Uptime();
        int iServerUptime = data.Data.Uptime;

        Debug.LogFormat("[iLocalUptime] {0} [iServerUptime] {1}" , iLocalUptime, iServerUptime);

        // The waiting indicator is hidden in both outcomes.
        SGT.UIMain.ActivateWaiting(false);
        // A patch is needed only when the stored uptime is strictly older. Local 5 against server
        // 7 opens the patch popup, while 7 against 7, or 8 against 7, completes the sequence. In
        // the patch branch the sequence flag stays set and the reserved actions are not run here.
        if (iLocalUptime < iServerUptime)
        {
            //패치 필요 메세지
            SGT.UIMain.OpenPopup(eSystemStringType.Network_Need_Patch, OnMovePatchScene);           
        }
        else
        {
            ActivateConnectSequence(false);
            OnRecvReservAction();
        }
    }

    void OnError_GetCache_Seq(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        Debug.LogFormat("[OnError_GetCache_Seq] {0}", _errorRetCode.Errmsg);
        // A failed cache check does not block the user: the sequence still completes and the
        // reserved send runs as if the cache were current.
        SGT.UIMain.ActivateWaiting(false);
        ActivateConnectSequence(false);
        OnRecvReservAction();
    }

    void ReqGetChoiceUser( string _strChoiceUUID )
    {
        // Passes true as the last argument, so the request skips the connect sequence and is sent
        // immediately, with popups off.
        SGT.API.ReqGetChoiceUser( _strChoiceUUID, OnRecv_GetChoiceUser, OnError_GetChoiceUser, false, true );
    }

    void OnRecv_GetChoiceUser(user.getChoiceUserReturn data)
    {
        // PP계정 정보 갖고 PM계정 전환하는것.
        // 셀렉트엑카운트 열어서 데이터 출력 하도록.
        // 유저 초이스 리턴.
        SGT.UIMain.ActivateWaiting( false );
        // Success leads to account selection through a popup rather than handing data back to a
        // caller.
        SGT.UIMain.OpenPopup( eSystemStringType.Network_Detect_Conflicted_ID, OnMoveSelectAccountScene );
    }

    void OnError_GetChoiceUser(common.errorRetCode err, bool _bIsOpeoPopup)
    {
        SGT.UIMain.ActivateWaiting( false );
        // On failure the popup offers Retry, which calls RetriveReqGetChoiceUser and sends again
        // with the conflicted ID held by SGT.API.
        SGT.UIMain.OpenPopup( TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Common_RetryGetConflictedID, RetriveReqGetChoiceUser );
    }

    void RetriveReqGetChoiceUser()
    {
        ReqGetChoiceUser( SGT.API.PmangPlusIDConflicted );
    }

    void OnCancel()
    {
        SGT.UIMain.ActivateWaiting( false );
        TsUtil.Quit();
    }


    void OnMovePatchScene()
    {
        SGT.Scene.RunCurrentToNextSceneIfPossible(eScene.Patch);
    }

    void OnMoveSelectAccountScene()
    {
        SGT.Scene.RunCurrentToNextSceneIfPossible( eScene.SelectAccount );
    }



    public void ReqGetEventMain(System.Action<eventMode.getEventMainReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqGetEventMain] " + GetStartTime());

        eventMode.getEventMain req = new eventMode.getEventMain();
        req.Call = req.GetType().Name;
        req.Data = new eventMode.getEventMainDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        // Same renewal pattern as ReqChangeUser: the user fields are copied again right before
        // sending.
        System.Action _onReservAction = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<eventMode.getEventMain, eventMode.getEventMainReturn>(req, (eventMode.getEventMain r, eventMode.getEventMainReturn a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (eventMode.getEventMain r, common.errorRetCode e) =>
        {
            if (OnErrorCommon<eventMode.getEventMain>(r, e))
                return;
            onError(e, _isOpenPopup);
        }, _isOpenPopup, SGT.Global.Language, _onReservAction);
    }

    public void OnRecv(eventMode.getEventMain req, eventMode.getEventMainReturn data)
    {
        TsUtil.Log("[ReqGetEventMain-OnRecv] " + GetEndTime());
        GetEventMainReturn = data;
    }

    public void ReqGetEventRank(int _iEventIndex, long _lStartRank, long _lEndRank, System.Action<eventMode.getEventRankReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetEventRank] " + GetStartTime());

        eventMode.getEventRank req = new eventMode.getEventRank();
        req.Call                        = req.GetType().Name;
        req.Data                        = new eventMode.getEventRankDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid            = TsUtil.GetDeviceUUID();
        req.Data.Event_idx              = _iEventIndex;
        req.Data.Start_rank = _lStartRank;
        req.Data.End_rank = _lEndRank;

        // The event index and rank range stay as given when the request was built; only the user
        // fields are refreshed by this action.
        System.Action _onReservAction = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<eventMode.getEventRank, eventMode.getEventRankReturn>(req, (eventMode.getEventRank r, eventMode.getEventRankReturn a) =>
        {
            OnRecv( r, a );
            onRecv( a );
        }, (eventMode.getEventRank r, common.errorRetCode e) =>
        {
            if (OnErrorCommon<eventMode.getEventRank>(r, e))
                return;
            onError(e, _isOpenPopup);

        }, _isOpenPopup, SGT.Global.Language, _onReservAction);
    }

    public void OnRecv( eventMode.getEventRank req, eventMode.getEventRankReturn data )
    {
        TsUtil.Log( "[ReqGetEventRank-OnRecv] " + GetEndTime() );
        GetEventRankReturn              = data;
    }


    public void ReqGetEventRewardList(int _iEventIndex, System.Action<eventMode.eventRewardListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetEventRewardList] " + GetStartTime());

        eventMode.eventRewardList req = new eventMode.eventRewardList();
        req.Call                        = req.GetType().Name;
        req.Data                        = new eventMode.eventRewardListDataInfo();
        // This request carries only the event index and no user fields, and no renewal action is
        // passed to SendReq.
        req.Data.Event_idx              = _iEventIndex;

        SendReq<eventMode.eventRewardList, eventMode.eventRewardListReturn>(req, (eventMode.eventRewardList r, eventMode.eventRewardListReturn a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (eventMode.eventRewardList r, common.errorRetCode e) =>
        {
            if (OnErrorCommon<eventMode.eventRewardList>(r, e))
                return;
            onError(e, _isOpenPopup);

        }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(eventMode.eventRewardList req, eventMode.eventRewardListReturn data)
    {
        TsUtil.Log("[ReqGetEventRewardList-OnRecv] " + GetEndTime());
        EventRewardListReturn = data;
    }


    /// <summary>
    /// 체크버전
    /// </summary>
    public void ReqRequest(System.Action<main.initReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
    {
        TsUtil.Log("[ReqRequest] " + GetStartTime());

        main.Request req = new main.Request();
        // Unlike the other requests, Call is the literal name init rather than the request type's
        // name.
        req.Call = "init";
        req.Data = new main.initDataInfo();
        req.Data.Type = SGT.Global.ServerType.ToString();
        req.Data.Os = (short)SGT.Global.OS;
        req.Data.Ver = SGT.Global.Version;

        Debug.LogFormat("[ServerType] {0}", SGT.Global.ServerType.ToString());
        Debug.LogFormat("[Os] {0}", SGT.Global.OS);
        Debug.LogFormat("[Ver] {0}", SGT.Global.Version);
        Debug.LogFormat("[GetRoutingServerURL] {0}", SGT.Router.GetRoutingServerURL());

        // Goes straight to the router URL, bypassing SendReq and the connect sequence, so the
        // sequence can use it as its init step; no renewal action runs.
        SendReqForRouter<main.Request, main.initReturn>(req, (main.Request r, main.initReturn a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (main.Request r, common.errorRetCode e) =>
        {
            if (OnErrorCommon<main.Request>(r, e))
                return;
            onError(e, _bUseOpenPopup);
        }, SGT.Router.GetRoutingServerURL(), SGT.Global.Language);
    }
}
