/*
 * Wraps the profile, coupon, collection and title calls on the API server as request methods that
 * each follow the same sequence. A method builds a typed request, names the call after the
 * request's own type, and stamps it with the current session identity: UserSeq, UserID, the UUID
 * for JoinType and the device UUID. It then hands the request to SendReq together with a closure
 * that can re-stamp that identity. On success, the matching OnRecv overload runs first and may
 * cache the reply on this object, and only then does the caller's callback run. On failure,
 * OnErrorCommon gets the first chance to handle the error, and the caller's error callback runs
 * only if it declines.
 */
using System;


    public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
    {
        #region Interface
        /// <summary>
        /// Single is 0 and All is 1; nothing in this part of the class reads these values.
        /// </summary>
        public enum ePostProvideType
        {
            Single = 0,
            All,
        }

        /// <summary>
        /// Numbering starts at 1, so GOLD=1, CP=2, MP=3, AVATAR=4 and CREDIT=5, and 0 is not a
        /// named member; a default-initialised field of this type holds an unnamed value.
        /// </summary>
        public enum eStoreListType
        {
            GOLD = 1, //골드
            CP,       //cp
            MP,       //MP
            AVATAR,   //아바타
            CREDIT,   //크레딧
        }

        /// <summary>
        /// Clear is 0 and GameOVer is 1 as int.
        /// </summary>
        public enum eTour_GameClear : int
        {
            Clear = 0, //정상 클리어
            GameOVer   //게임오버
        }

        // 랭킹 타입
        public enum eTour_RankType
        {
            NONE,      // 사용안함
            TRACK,     // 곡(트랙)
            TOUR,      // 투어
            TOUR_ALL,  // 투어(전체보기)
        };
        #endregion


        #region ETC

        /// <summary>
        /// Redeems a coupon code; _strUSN is sent as Send_ppid beside the code, and both strings go
        /// out exactly as given, with no client-side checks.
        /// </summary>
        public void ReqUseCoupon(string _strUSN, string _strCouponCode, Action<user.useCouponReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            TsUtil.Log("[ReqUseCoupon] " + GetStartTime());
            user.useCoupon req = new user.useCoupon();
            // Call carries the runtime type name of the request (here "useCoupon"), so the request
            // class name doubles as the server call name and renaming the class changes what is
            // sent.
            req.Call = req.GetType().Name;
            req.Data = new user.useCouponDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            req.Data.Send_ppid = _strUSN;
            req.Data.Coupon = _strCouponCode;

            // The lambda captures req by reference and reads UserSeq, UserID and the UUIDs when it
            // runs, not when it is created, so whenever SendReq invokes it the request picks up
            // the identity current at that moment.
            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            // The success handler calls OnRecv before onRecv, so any reply cached by an OnRecv
            // overload is already stored when the caller's callback reads it.
            SendReq<user.useCoupon, user.useCouponReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                // If OnErrorCommon returns true, the error counts as handled and the caller's
                // onError is never called; otherwise onError gets the error code and the same
                // _isOpenPopup flag that was also passed to SendReq.
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// Chosen by overload resolution on the useCoupon request type; it only logs the end time
        /// and caches nothing, so the reply reaches callers only through onRecv.
        /// </summary>
        public void OnRecv(user.useCoupon req, user.useCouponReturn data)
        {
            TsUtil.Log("[ReqUseCoupon-OnRecv] " + GetEndTime());

        }

        #endregion

        #region Player Data

        /// <summary>
        /// 특정 유저의 프로필을 조회 : 닉네임, 이미지, 순위, 보유아이템, 랭킹곡<버스킹_D413> 에서 최대 10곡, <사이언스_D331> 에서 최대 10곡, 콜라보곡에서 최대 20곡.
        /// </summary>
        public void ReqGetProfile(long _lUserSeq, Action<user.getProfileReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Fetches the profile of the user whose sequence is _lUserSeq, while the request is
            // still authenticated as the current user.
            TsUtil.Log("[ReqGetProfile] " + GetStartTime());
            user.getProfile req = new user.getProfile();
            req.Call = req.GetType().Name;
            req.Data = new user.getProfileDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            // Get_u_seq is the user being looked up and is separate from U_seq, which identifies
            // the caller.
            req.Data.Get_u_seq = _lUserSeq;

            // Only the caller identity is refreshed here; Get_u_seq stays at the _lUserSeq passed
            // in, so the request keeps targeting the same user.
            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.getProfile, user.getProfileReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// 특정 유저의 프로필을 조회 : 닉네임, 이미지, 순위, 보유아이템, 랭킹곡<버스킹_D413> 에서 최대 10곡, <사이언스_D331> 에서 최대 10곡, 콜라보곡에서 최대 20곡.
        /// </summary>
        public void ReqGetProfile_Mine(Action<user.getProfileReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Same call as ReqGetProfile, but with the target fixed to the current user.
            TsUtil.Log("[ReqGetProfile_Mine] " + GetStartTime());
            user.getProfile req = new user.getProfile();
            req.Call = req.GetType().Name;
            req.Data = new user.getProfileDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            req.Data.Get_u_seq = UserSeq;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();

                // Unlike ReqGetProfile, the target is refreshed too, so it follows UserSeq if that
                // changes before SendReq runs the closure.
                req.Data.Get_u_seq = UserSeq;
            };

            SendReq<user.getProfile, user.getProfileReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// Both ReqGetProfile and ReqGetProfile_Mine land in this one overload, so a lookup of
        /// another user also replaces GetProfileReturn, and the field holds whichever profile
        /// arrived last.
        /// </summary>
        public void OnRecv(user.getProfile req, user.getProfileReturn data)
        {
            TsUtil.Log("[ReqGetProfile_Mine-OnRecv] " + GetEndTime());
            GetProfileReturn = data;
        }

        /// <summary>
        /// 특정 유저의 프로필을 조회 : 사이언스(update_at)를 제외한 랭킹곡 전체를 반환. 
        /// 최초 조회시 start_limit 0, end_limit는 원하는 숫자를 입력, 다음 조회시 입력한 end_limit의 +1 이후 숫자로 세팅.
        /// </summary>
        public void ReqGetProfileMusic(long _lUserSeq, long _lStartLimit, long _lEndLimit, Action<user.getProfileMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Pages through another user's ranked tracks; the window bounds are forwarded
            // unchanged, and nothing here checks that start is at most end or keeps track of the
            // next page.
            TsUtil.Log("[ReqGetProfileMusic] " + GetStartTime());
            user.getProfileMusic req = new user.getProfileMusic();
            req.Call = req.GetType().Name;
            req.Data = new user.getProfileMusicDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            req.Data.Get_u_seq = _lUserSeq;
            req.Data.Start_limit = _lStartLimit;
            // Both limits are long and are sent as given; the caller works out the next window
            // from the previous End_limit.
            req.Data.End_limit = _lEndLimit;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.getProfileMusic, user.getProfileMusicReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// 특정 유저의 프로필을 조회 : 사이언스(update_at)를 제외한 랭킹곡 전체를 반환. 
        /// 최초 조회시 start_limit 0, end_limit는 원하는 숫자를 입력, 다음 조회시 입력한 end_limit의 +1 이후 숫자로 세팅.
        /// </summary>
        public void ReqGetProfileMusic_Mine(long _lStartLimit, long _lEndLimit, Action<user.getProfileMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            TsUtil.Log("[ReqGetProfileMusic_Mine] " + GetStartTime());
            user.getProfileMusic req = new user.getProfileMusic();
            req.Call = req.GetType().Name;
            req.Data = new user.getProfileMusicDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            // The target and caller are both UserSeq, so this lists the current user's own tracks.
            req.Data.Get_u_seq = UserSeq;
            req.Data.Start_limit = _lStartLimit;
            req.Data.End_limit = _lEndLimit;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();

                // The target is re-read along with the caller identity, keeping the two equal when
                // the closure runs.
                req.Data.Get_u_seq = UserSeq;
            };

            SendReq<user.getProfileMusic, user.getProfileMusicReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// Shared by ReqGetProfileMusic and ReqGetProfileMusic_Mine, so GetProfileMusicReturn holds
        /// the most recent page from either call, whoever's tracks it lists.
        /// </summary>
        public void OnRecv(user.getProfileMusic req, user.getProfileMusicReturn data)
        {
            TsUtil.Log("[ReqGetProfileMusic_Mine-OnRecv] " + GetEndTime());
            GetProfileMusicReturn = data;
        }

        /// <summary>
        /// 전달받은 유저의 모든 칭호와 특별곡 번호를 응답합니다. 곡명, 난이도, 가격 등의 상세 내역은 getSpecial API에서 확인.
        /// </summary>
        public void ReqGetUserCollection(Action<user.getUserCollectionReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
        {
            // _isOpenPopup defaults to true here, unlike most methods in this file where the
            // caller must pass it.
            TsUtil.Log("[ReqGetUserCollection] " + GetStartTime());
            user.getUserCollection req = new user.getUserCollection();
            req.Call = req.GetType().Name;
            // Apart from the identity fields, the request carries no target parameter, so the
            // server decides whose collection to return from the caller identity alone.
            req.Data = new user.getUserCollectionDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.getUserCollection, user.getUserCollectionReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        public void OnRecv(user.getUserCollection req, user.getUserCollectionReturn data)
        {
            TsUtil.Log("[ReqGetUserCollection-OnRecv] " + GetEndTime());
            // The reply is cached in GetUserCollectionReturn before the caller's onRecv runs.
            GetUserCollectionReturn = data;

        }


        /// <summary>
        /// 특정 유저가 보유한 칭호 리스트를 조회
        /// </summary>
        public void ReqGetUserTitleList(Action<user.userTitleListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
        {
            // Like ReqGetUserCollection, this sends only the caller identity and defaults
            // _isOpenPopup to true.
            TsUtil.Log("[ReqGetUserTitleList] " + GetStartTime());
            user.userTitleList req = new user.userTitleList();
            req.Call = req.GetType().Name;
            req.Data = new user.userTitleListDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.userTitleList, user.userTitleListReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        public void OnRecv(user.userTitleList req, user.userTitleListReturn data)
        {
            TsUtil.Log("[ReqGetUserTitleList-OnRecv] " + GetEndTime());
            // Each successful call replaces UserTitleListReturn with the newest list.
            UserTitleListReturn = data;

        }

        /// <summary>
        /// 특정 유저가 가진 토큰으로 특별곡의 조각을 구매
        /// </summary>
        public void ReqBuyPiece(int speicalIdx, int pieceCount, Action<user.buyPieceReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Sends the special index as Idx and the piece count as Cnt, both unvalidated; a zero
            // or negative pieceCount goes to the server unchanged.
            TsUtil.Log("[ReqBuyPiece] " + GetStartTime());
            user.buyPiece req = new user.buyPiece();
            req.Call = req.GetType().Name;
            req.Data = new user.buyPieceDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            req.Data.Idx = speicalIdx;
            req.Data.Cnt = pieceCount;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.buyPiece, user.buyPieceReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// Only logs; nothing is cached, so any updated balances in the reply reach the caller only
        /// through onRecv.
        /// </summary>
        public void OnRecv(user.buyPiece req, user.buyPieceReturn data)
        {
            TsUtil.Log("[ReqBuyPiece-OnRecv] " + GetEndTime());

        }


        /// <summary>
        /// 특별곡을 구매. 조각으로 구매가능한 곡은 개수를 확인 후 개수가 충분할 경우 조각을 차감하고 구매
        /// </summary>
        public void ReqBuyCollectionMusic(int speicalIdx, Action<user.buyCollectionMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Takes only the special index; any piece check or deduction happens outside this
            // method.
            TsUtil.Log("[ReqBuyCollectionMusic] " + GetStartTime());
            user.buyCollectionMusic req = new user.buyCollectionMusic();
            req.Call = req.GetType().Name;
            req.Data = new user.buyCollectionMusicDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            req.Data.Idx = speicalIdx;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.buyCollectionMusic, user.buyCollectionMusicReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        public void OnRecv(user.buyCollectionMusic req, user.buyCollectionMusicReturn data)
        {
            // Logs only; the result is passed on untouched to the caller's onRecv.
            TsUtil.Log("[ReqBuyCollectionMusic-OnRecv] " + GetEndTime());

        }


        /// <summary>
        /// 유저의 칭호를 변경
        /// </summary>
        public void ReqUpdateUserTitle(int titleIdx, Action<user.updateUserTitleReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            TsUtil.Log("[ReqUpdateUserTitle] " + GetStartTime());
            user.updateUserTitle req = new user.updateUserTitle();
            req.Call = req.GetType().Name;
            req.Data = new user.updateUserTitleDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            // The int is narrowed to short, which by default is unchecked: 40000 becomes 40000 -
            // 65536 = -25536, while values from -32768 to 32767 pass through unchanged.
            req.Data.U_title = (short)titleIdx;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.updateUserTitle, user.updateUserTitleReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        public void OnRecv(user.updateUserTitle req, user.updateUserTitleReturn data)
        {
            TsUtil.Log("[updateUserTitleReturn-OnRecv] " + GetEndTime());
            // The reply is stored in UpdateserTitleReturn before the caller's callback runs.
            UpdateserTitleReturn = data;
        }


        /// <summary>
        /// 특별곡 아이템(보기아이템)을 구매
        /// </summary>
        public void ReqBuyCollectionItem(int speicalIdx, int collectionItemIdx, Action<user.buyCollectionItemReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            TsUtil.Log("[ReqBuyCollectionItem] " + GetStartTime());
            user.buyCollectionItem req = new user.buyCollectionItem();
            req.Call = req.GetType().Name;
            req.Data = new user.buyCollectionItemDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            // Two indices travel together: Special_music_idx selects the special track and Idx
            // selects the item within it.
            req.Data.Special_music_idx = speicalIdx;
            req.Data.Idx = collectionItemIdx;

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.buyCollectionItem, user.buyCollectionItemReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        public void OnRecv(user.buyCollectionItem req, user.buyCollectionItemReturn data)
        {
            // Logs only; nothing is cached.
            TsUtil.Log("[ReqBuyCollectionItem-OnRecv] " + GetEndTime());
        }


        /// <summary>
        /// 지급예정인 유저의 보상 리스트 조회(알림 팝업)
        /// </summary>
        public void ReqGetUnpaidUserCpList(Action<user.getUnpaidUserCpListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
        {
            // Fetches the list of rewards waiting to be paid to the current user; it takes no
            // parameters beyond the callbacks and popup flag.
            TsUtil.Log("[ReqBuyCollectionItem] " + GetStartTime());
            user.getUnpaidUserCpList req = new user.getUnpaidUserCpList();
            req.Call = req.GetType().Name;
            req.Data = new user.getUnpaidUserCpListDataInfo();
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();

            Action addCall = () =>
            {
                req.Data.U_seq = UserSeq;
                req.Data.U_id = UserID;
                req.Data.Uuid = TsUtil.GetUUID(JoinType);
                req.Data.Device_uuid = TsUtil.GetDeviceUUID();
            };

            SendReq<user.getUnpaidUserCpList, user.getUnpaidUserCpListReturn>(req, (r, a) =>
            {
                OnRecv(r, a);
                onRecv(a);
            }, (r, e) =>
            {
                if (OnErrorCommon(r, e))
                    return;
                onError(e, _isOpenPopup);
            }, _isOpenPopup, SGT.Global.Language, addCall);
        }

        /// <summary>
        /// Logs and caches nothing, so callers must keep the list they receive through onRecv.
        /// </summary>
        public void OnRecv(user.getUnpaidUserCpList req, user.getUnpaidUserCpListReturn data)
        {
            TsUtil.Log("[ReqBuyCollectionItem-OnRecv] " + GetEndTime());

        }


        #endregion        
    }
