/*
 * Extends the singleton API class with request builders for album, review-point, post and ranking
 * calls, along with the session state and cached replies those builders read and write. Each Req
 * method builds a request whose Call is its own type name and, for most calls, fills user identity
 * fields from the session properties. It then hands the request to SendReq with a success lambda
 * and an error lambda. On success, the matching OnRecv overload runs first to log the reply and
 * often cache it, and only then does the caller's callback run. On error, the caller's callback
 * runs only when OnErrorCommon returns false. The login reply setters fill UserSeq, UserID and
 * JoinType, Init_ForReLogin clears them, and CheckAndResetLocalData compares a stored SNS id with
 * the current one to detect an account switch.
 */
using System;
using System.Diagnostics;
using ZenvaLorSDK;


using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
    /// <summary>
    /// Sends getAlbum with an empty payload and no identity fields. _isOpenPopup has no default
    /// here, unlike several methods below, so callers must pass it. The flag is forwarded both to
    /// SendReq and to the caller's onError.
    /// </summary>
    public void ReqGetAlbum(Action<music.getAlbumReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetAlbum] " + GetStartTime() );

        var req = new music.getAlbum();
        // The call name comes from the runtime type name, here "getAlbum". Renaming a request
        // class therefore changes the call name that is sent.
        req.Call = req.GetType().Name;
        req.Data = new music.getAlbumDataInfo();

        SendReq<music.getAlbum, music.getAlbumReturn>(req, (r, a) =>
        {
            // The internal OnRecv overload runs before the caller's callback, so anything it
            // caches is already updated when onRecv sees the reply.
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                // OnErrorCommon handles every error first. The caller's onError fires only when it
                // returns false, and receives the error code and the same popup flag that was
                // passed in.
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }
    /// <summary>
    /// Only logs the end time. The album reply is not cached, so callers must keep what they need
    /// from their own callback.
    /// </summary>
    public void OnRecv(music.getAlbum req, music.getAlbumReturn data)
    {
        TsUtil.Log("[ReqGetAlbum-OnRecv] " + GetEndTime() );
    }

    /// <summary>
    /// Same flow as ReqGetAlbum, but the popup flag defaults to true and the payload is a new
    /// getAlbumDataInfo with no fields set.
    /// </summary>
    public void ReqGetReviewPoint(Action<music.getReviewPointReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
    {
        TsUtil.Log("[ReqGetReviewPoint] " + GetStartTime());
        var req = new music.getReviewPoint();
        req.Call = req.GetType().Name;
        req.Data = new music.getAlbumDataInfo();
        SendReq<music.getReviewPoint, music.getReviewPointReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
           (r, e) =>
           {
               if (OnErrorCommon(r, e) == false)
               {
                   onError(e, _isOpenPopup);
               }
           }, _isOpenPopup, SGT.Global.Language);
    }
    public void OnRecv(music.getReviewPoint req, music.getReviewPointReturn data)
    {
        TsUtil.Log("[ReqGetReviewPoint-OnRecv] " + GetEndTime());

        // Stored without a null check, so a null reply replaces the previously cached value.
        GetReviewPointReturn = data;
    }


    /// <summary>
    /// Unlike the album calls, this fills four identity fields from current session state:
    /// sequence, id, join-type UUID and device UUID. It also passes a refresh action to SendReq as
    /// its last argument.
    /// </summary>
    public void ReqPostGetPostTime ( Action<post.getPostTimeReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
    {
        TsUtil.Log("[ReqGetPost] " + GetStartTime() );
        var req = new post.getPostTime();
        req.Call = req.GetType().Name;
        req.Data = new post.getPostTimeDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        // The lambda captures req, so each time SendReq invokes it, the same request object
        // receives the identity values current at that moment instead of the ones read when the
        // request was built.
        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<post.getPostTime, post.getPostTimeReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }

    public void OnRecv(post.getPostTime req, post.getPostTimeReturn data)
    {
        TsUtil.Log("[ReqGetPostTime-OnRecv] " + GetEndTime() );

        // A null reply returns early and leaves SGT.API.PostTimeReturn at its earlier value rather
        // than clearing it.
        if (data == null)
            return;

        SGT.API.PostTimeReturn = data;
    }

    /// <summary>
    /// Uses the same identity filling and refresh action as ReqPostGetPostTime, but the popup flag
    /// has no default.
    /// </summary>
    public void ReqPostGetPost(Action<post.getPostReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
    {
        TsUtil.Log("[ReqGetPost] " + GetStartTime() );
        var req = new post.getPost();
        req.Call = req.GetType().Name;
        req.Data = new post.getPostDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<post.getPost, post.getPostReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }

    public void OnRecv(post.getPost req, post.getPostReturn data)
    {
        TsUtil.Log("[ReqGetPost-OnRecv] " + GetEndTime() );

        // As with the post-time reply, a null reply keeps the earlier SGT.API.PostReturn.
        if (data == null)
            return;

        SGT.API.PostReturn = data;
    }


    /// <summary>
    /// Sends providePost either for one post or, when type is All, with a zero index. In the All
    /// case postIndex is ignored.
    /// </summary>
    public void ReqPostProvidePost(long postIndex, ePostProvideType type, Action<post.providePostReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
    {
        TsUtil.Log("[ReqProvidePost] " + GetStartTime() );
        var req = new post.providePost();
        req.Call = req.GetType().Name;
        req.Data = new post.providePostDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        // Example: type All with postIndex 42 sends Idx 0, while any other type sends 42
        // unchanged.
        req.Data.Idx = type == ePostProvideType.All ? 0 : postIndex;
        // The enum is sent as its underlying value narrowed to short.
        req.Data.Type = (short)type;

        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<post.providePost, post.providePostReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }

    /// <summary>
    /// Logs only. Nothing from the provide reply is cached, so any updated post state has to come
    /// from the caller's callback or a fresh getPost.
    /// </summary>
    public void OnRecv(post.providePost req, post.providePostReturn data)
    {
        TsUtil.Log("[ReqProvidePost-OnRecv] " + GetEndTime() );

        if (data == null)
            return;

    }

    /// <summary>
    /// Mirrors ReqPostProvidePost, with the same Idx and Type rules, but sends deletePost.
    /// </summary>
    public void ReqPostDeletePost(long postIndex, ePostProvideType type, Action<post.deletePostReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
    {
        TsUtil.Log("[ReqDeletePost] " + GetStartTime() );
        var req = new post.deletePost();
        req.Call = req.GetType().Name;
        req.Data = new post.deletePostDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        req.Data.Idx = type == ePostProvideType.All ? 0 : postIndex;
        req.Data.Type = (short)type;

        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<post.deletePost, post.deletePostReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }

    public void OnRecv(post.deletePost req, post.deletePostReturn data)
    {
        TsUtil.Log("[ReqDeletePost-OnRecv] " + GetEndTime() );

        if (data == null)
            return;

    }

    /// <summary>
    /// Sets the identity fields and Idx but passes no refresh action, unlike the provide and delete
    /// calls. The request therefore keeps the identity values read here.
    /// </summary>
    public void ReqPostReadPost(long postIndex, Action<post.readPostReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqDeletePost] " + GetStartTime());
        var req = new post.readPost();
        req.Call = req.GetType().Name;
        req.Data = new post.readPostDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        // Idx is sent exactly as given, because this call has no All case.
        req.Data.Idx = postIndex;

        SendReq<post.readPost, post.readPostReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
          (r, e) =>
          {
              if (OnErrorCommon(r, e) == false)
              {
                  onError(e, _isOpenPopup);
              }
          }, _isOpenPopup, SGT.Global.Language);
    }

    /// <summary>
    /// Logs only; the read reply is not cached.
    /// </summary>
    public void OnRecv(post.readPost req, post.readPostReturn data)
    {
        TsUtil.Log("[ReqPostReadPost-OnRecv] " + GetEndTime());

        if (data == null)
            return;
    }


    /// <summary>
    /// Sends only identity fields, plus a refresh action, with no further parameters.
    /// </summary>
    public void ReqGetRankMain(Action<rank.getRankMainReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetRankMain] " + GetStartTime() );
        var req = new rank.getRankMain();
        req.Call = req.GetType().Name;
        req.Data = new rank.getRankMainDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();


        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };
        SendReq<rank.getRankMain, rank.getRankMainReturn>(req, (r, a)  =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }
    public void OnRecv(rank.getRankMain req, rank.getRankMainReturn data)
    {
        TsUtil.Log("[ReqGetRankMain-OnRecv] " + GetEndTime() );

        // Cached without a null check, replacing any earlier GetRankMainReturn even with null.
        GetRankMainReturn = data;
    }

    /// <summary>
    /// Sends getCountryRank with an empty payload and no identity fields.
    /// </summary>
    public void ReqGetCountryRank(Action<rank.getCountryRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetCountryRank] " + GetStartTime() );
        var req = new rank.getCountryRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getCountryRankDataInfo();
        SendReq<rank.getCountryRank, rank.getCountryRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(rank.getCountryRank req, rank.getCountryRankReturn data)
    {
        TsUtil.Log("[ReqGetCountryRank-OnRecv] " + GetEndTime() );

        // The reply is cached first and then loaded into CountryTable. If the table lookup returns
        // null, the cache is still updated and only the table step is skipped.
        GetCountryRankReturn = data;
        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null != cCountryTable) cCountryTable.LoadServerData(data);
    }

    /// <summary>
    /// Requests a page of one country's ranking for the current user. _iStartRank goes to
    /// Start_limit and _iListCount to End_limit unchanged, with no range checks here, and no
    /// refresh action is passed.
    /// </summary>
    public void ReqGetCountryMyRank(eCountry _eCountry, int _iStartRank, int _iListCount, Action<rank.getCountryMyRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetCountryMyRank] " + GetStartTime() );
        var req = new rank.getCountryMyRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getCountryMyRankDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // The country is sent as its enum member name in lower case, so a member named ABC becomes
        // "abc". Renaming enum members changes what is sent.
        req.Data.Country = _eCountry.ToString().ToLower();
        req.Data.Start_limit = _iStartRank;
        req.Data.End_limit = _iListCount;

        SendReq<rank.getCountryMyRank, rank.getCountryMyRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(rank.getCountryMyRank req, rank.getCountryMyRankReturn data)
    {
        TsUtil.Log("[ReqGetCountryMyRank-OnRecv] " + GetEndTime());

        // Cached without a null check, like the other ranking replies that have no table update.
        GetCountryMyRankReturn = data;
    }

    /// <summary>
    /// Uses the same paging mapping as ReqGetCountryMyRank but sends no country, and passes no
    /// refresh action.
    /// </summary>
    public void ReqGetTotalCountryRank(int _iStartRank, int _iListCount, Action<rank.getTotalCountryRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetTotalCountryRank] " + GetStartTime() );
        var req = new rank.getTotalCountryRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getTotalCountryRankDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        req.Data.Start_limit = _iStartRank;
        req.Data.End_limit = _iListCount;

        SendReq<rank.getTotalCountryRank, rank.getTotalCountryRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(rank.getTotalCountryRank req, rank.getTotalCountryRankReturn data)
    {
        TsUtil.Log("[ReqGetTotalCountryRank-OnRecv] " + GetEndTime() );

        GetTotalCountryRankReturn = data;
    }

    /// <summary>
    /// Same shape as ReqGetTotalCountryRank, applied to the masters ranking.
    /// </summary>
    public void ReqGetMastersRank(int _iStartRank, int _iListCount, Action<rank.getMastersRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetMastersRank] " + GetStartTime() );
        var req = new rank.getMastersRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getMastersRankDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        req.Data.Start_limit = _iStartRank;
        req.Data.End_limit = _iListCount;

        SendReq<rank.getMastersRank, rank.getMastersRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(rank.getMastersRank req, rank.getMastersRankReturn data)
    {
        TsUtil.Log("[ReqGetMastersRank-OnRecv] " + GetEndTime() );

        GetMastersRankReturn = data;
    }

    /// <summary>
    /// Sends only the music index, with no identity fields. The matching OnRecv does not cache the
    /// reply.
    /// </summary>
    public void ReqGetMusicRank(int _iMusicIndex, Action<rank.getMusicRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetMusicRank] " + GetStartTime() );
        var req = new rank.getMusicRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getMusicRankDataInfo();

        req.Data.Music_idx = _iMusicIndex;

        SendReq<rank.getMusicRank, rank.getMusicRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language);
    }

    public void OnRecv(rank.getMusicRank req, rank.getMusicRankReturn data)
    {
        TsUtil.Log("[ReqGetMusicRank-OnRecv] " + GetEndTime() );
    }

    /// <summary>
    /// Combines identity fields, a refresh action and paging for one music index. The popup flag
    /// defaults to true.
    /// </summary>
    public void ReqGetTotalMusicRank( int _iMusicIndex, int _iStartLimit, int _iEndLimit, Action<rank.getTotalMusicRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqGetTotalMusicRank] " + GetStartTime() );
        var req = new rank.getTotalMusicRank();
        req.Call = req.GetType().Name;
        req.Data = new rank.getTotalMusicRankDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        req.Data.Music_idx = _iMusicIndex;
        req.Data.Start_limit = _iStartLimit;
        req.Data.End_limit = _iEndLimit;

        Action repleaceData = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<rank.getTotalMusicRank, rank.getTotalMusicRankReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        },
            (r, e) =>
            {
                if (OnErrorCommon(r, e) == false)
                {
                    onError(e, _isOpenPopup);
                }
            }, _isOpenPopup, SGT.Global.Language, repleaceData);
    }

    public void OnRecv(rank.getTotalMusicRank req, rank.getTotalMusicRankReturn data)
    {
        TsUtil.Log("[ReqGetTotalMusicRank-OnRecv] " + GetEndTime() );

        // The reply is cached before the table update. Only the table lookup is null-checked, and
        // data is passed to AddServerData exactly as received.
        GetTotalMusicRankReturn = data;

        // 랭킹 테이블 갱신
        var rankTable = SGT.Table.GetTable<MusicRankTable>();
        if (rankTable != null)
        {
            rankTable.AddServerData(data);
        }
    }

    /// <summary>
    /// Returns the session to a guest, logged-out state before a new login. It resets membership
    /// info, marks the router uninitialized, clears the login flags, sets the join type to Guest,
    /// and empties ids and tokens.
    /// </summary>
    public void Init_ForReLogin()
    {
        TsMonoSingleton<TsPPMembershipManager>.Instance.ResetMembershipInfo();

        SGT.Router.RouterInitialized = false;

        m_bCheckRegisteredUser = false;
        m_bRegisteredUser = false;
        m_bHasUserLogin = false;
        m_eJoinType = eJoinType.Guest;
        m_bIsPPGuestLogin = false;

        // -1 is the reset value for the user sequence. Any request built before the next login
        // reply would carry -1 and an empty id.
        m_iUserSeq = -1;
        m_strUserID = string.Empty;
        m_strBBMID = string.Empty;
        m_strFacebookID = string.Empty;
        m_strPmangPlusID = string.Empty;
        m_strPmangPlusIDConflicted = string.Empty;
        m_strFacebookAccessToken = string.Empty;
        m_strPmangPlusAccessToken = string.Empty;

        // Uptime is zeroed here and is set again when GetCacheReturn is assigned.
        m_iUptime = 0;

        // 국가 선택지를 초기화한다.
        SGT.Global.Country = eCountry.NONE;
        // Saving NONE makes the cleared choice stick in stored data as well, not only in the
        // in-memory global.
        SGT.Data.Save_SelectedCountry(SGT.Global.Country);
    }

    /// <summary>
    /// 기존 PlayerPrefs 에 SNS 명이 없을 경우에 현재 SNS 명을 저장한다.
    /// </summary>
    public bool CheckAndResetLocalData()
    {
        // Join types other than PmangPlus and ZenvaLor leave the id empty. The overload then
        // returns false and local data is never checked for them.
        string strSNSID = string.Empty;

        // Only two join types supply an id. Every other type falls through with the empty string.
        switch (JoinType)
        {
            case eJoinType.PmangPlus:
                strSNSID = PmangPlusID;
                break;

            case eJoinType.ZenvaLor:
                // For this join type, the id is read through NEOnlineUserAddON.GetCommonUserId
                // from the controller's current User.
                strSNSID = NEOnlineUserAddON.GetCommonUserId(this.User);
                break;
        }

        return CheckAndResetLocalData(strSNSID);
    }

    /// <summary>
    /// Has four outcomes. Empty input returns false with no side effects. No stored id saves the
    /// input and returns false. A different stored id clears local data, saves the new id, opens a
    /// popup and returns true. An equal stored id returns false.
    /// </summary>
    bool CheckAndResetLocalData(string _strSnsID)
    {
        if (string.IsNullOrEmpty(_strSnsID))
        {
            return false;
        }

        string strReservedSNSID = SGT.Data.Load_SNSID();

        Debug.LogFormat("CheckAndResetLocalData()-[strReservedSNSID] {0}, [_strSNSID] {1}", strReservedSNSID, _strSnsID);

        // On the first check there is nothing to compare against, so the current id becomes the
        // stored one and no reset happens.
        if (string.IsNullOrEmpty(strReservedSNSID))
        {
            SGT.Data.Save_SNSID(_strSnsID);

            Debug.LogFormat("[Save_SNSID] {0}", _strSnsID);

            return false;
        }

        // string.Equals(string) compares ordinally and case-sensitively. Example: stored "A" and
        // current "a" count as different, which triggers the full reset path.
        if (strReservedSNSID.Equals(_strSnsID) == false)
        {
            // The new id is saved after ClearAll, so it is written last whatever ClearAll removes.
            TsUtil.ClearAll();

            SGT.Data.Save_SNSID(_strSnsID);

            Debug.LogFormat("[Save_PPID] {0}", _strSnsID);

            switch (JoinType)
            {
                case eJoinType.PmangPlus:
                    // Only this join type has its publisher policy reset. The other listed case
                    // does nothing extra.
                    TsMonoSingleton<TsPPMembershipManager>.Instance.ResetPublisherPolicy();
                    break;

                case eJoinType.ZenvaLor:
                    break;
            }

            // 서로 다른 SNS 로그인 정보를 감지하였으니 게임을 강제로 종료하도록 한다.
            string strMsg = TsUtil.GetSystemString(eSystemStringType.Common_DifferentAccount_RestartGame);
            // The popup's callback is TsUtil.Quit. This method returns true right after opening
            // the popup, so quitting happens only when the popup invokes that callback.
            SGT.UIMain.OpenPopup(strMsg, TsUtil.Quit);

            return true;
        }

        return false;
    }

    #region Property(Get/Set)

    public string NELoginResult
    {
        get
        {
            return m_strNELoginResult;
        }

        set
        {
            m_strNELoginResult = value;
        }
    }

    public int AppID
    {
        get
        {
            return m_iAppID;
        }

        set
        {
            m_iAppID = value;
        }
    }

    public bool CheckRegisteredUser
    {
        get
        {
            return m_bCheckRegisteredUser;
        }

        set
        {
            m_bCheckRegisteredUser = value;
        }
    }

    public bool RegisteredUser
    {
        get
        {
            return m_bRegisteredUser;
        }

        set
        {
            m_bRegisteredUser = value;
        }
    }

    public bool HasUserLogin
    {
        get
        {
            return m_bHasUserLogin;
        }

        set
        {
            m_bHasUserLogin = value;
        }
    }

    public eJoinType JoinType
    {
        get
        {
            return m_eJoinType;
        }

        set
        {
            m_eJoinType = value;
        }
    }

    public bool IsPPGuestLogin
    {
        get
        {
            return m_bIsPPGuestLogin;
        }

        set
        {
            m_bIsPPGuestLogin = value;
        }
    }

    public int UserSeq
    {
        get
        {
            return m_iUserSeq;
        }

        set
        {
            m_iUserSeq = value;
        }
    }

    public string UserID
    {
        get
        {
            return m_strUserID;
        }

        set
        {
            m_strUserID = value;
        }
    }

    public string BBMID
    {
        get
        {
            return m_strBBMID;
        }

        set
        {
            m_strBBMID = value;
        }
    }

    public string FacebookID
    {
        get
        {
            return m_strFacebookID;
        }

        set
        {
            m_strFacebookID = value;
        }
    }

    public string PmangPlusID
    {
        get
        {
            return m_strPmangPlusID;
        }

        set
        {
            m_strPmangPlusID = value;
        }
    }

    /// <summary>
    /// Not backed by a field: each access reads ZenvaLorController.Instance.User, so
    /// Init_ForReLogin does not touch it.
    /// </summary>
    public NEOnlineUser User
    {
        get
        {
            return ZenvaLorController.Instance.User;
        }
    }

    public string PmangPlusIDConflicted
    {
        get
        {
            return m_strPmangPlusIDConflicted;
        }

        set
        {
            m_strPmangPlusIDConflicted = value;
        }
    }

    public string NEIDConflicted
    {
        get
        {
            return m_strNEIDConflicted;
        }

        set
        {
            m_strNEIDConflicted = value;
        }
    }

    public string FacebookAccessToken
    {
        get
        {
            return m_strFacebookAccessToken;
        }

        set
        {
            m_strFacebookAccessToken = value;
        }
    }

    public string PmangPlusAccessToken
    {
        get
        {
            return m_strPmangPlusAccessToken;
        }

        set
        {
            m_strPmangPlusAccessToken = value;
        }
    }

    public int Uptime
    {
        get
        {
            return m_iUptime;
        }

        set
        {
            m_iUptime = value;
        }
    }
    #endregion Property(Get/Set)

    void SetCrashReportUserInfomation()
    {
    }

    #region Response(Setter, Getter)
    public main.initReturn InitReturn
    {
        get
        {
            return m_initReturn;
        }

        set
        {
            m_initReturn = value;
        }
    }

    public main.mainReturn MainReturn
    {
        get
        {
            return m_mainReturn;
        }

        set
        {
            m_mainReturn = value;
        }
    }

    /// <summary>
    /// The setter dereferences value.Data.User, so assigning null throws a NullReferenceException.
    /// It copies sequence and id into the session fields but leaves the join type and HasUserLogin
    /// unchanged, and the first log line prints the join type already held.
    /// </summary>
    public user.userLoginReturn CheckUserLoginReturn
    {
        get
        {
            return m_checkUserLoginReturn;
        }

        set
        {
            m_checkUserLoginReturn = value;
            m_iUserSeq = m_checkUserLoginReturn.Data.User.U_seq;
            m_strUserID = m_checkUserLoginReturn.Data.User.U_id;

            Debug.LogFormat("[CheckUserLogin-U_join_type] {0}", m_eJoinType);
            Debug.LogFormat("[CheckUserLogin-U_seq] {0}", m_iUserSeq);
            Debug.LogFormat("[CheckUserLogin-U_id] {0}", m_strUserID);
        }
    }

    /// <summary>
    /// Copies sequence and id from the join reply. The join type and login flag are left as they
    /// were.
    /// </summary>
    public user.userJoinReturn UserJoinReturn
    {
        get
        {
            return m_userJoinReturn;
        }

        set
        {
            m_userJoinReturn = value;
            m_iUserSeq = m_userJoinReturn.Data.U_seq;
            m_strUserID = m_userJoinReturn.Data.U_id;
        }
    }

    /// <summary>
    /// Marks the session as logged in and takes the join type, sequence and id from the reply. The
    /// integer U_join_type is cast directly to eJoinType.
    /// </summary>
    public user.userLoginReturn UserLoginReturn
    {
        get
        {
            return m_userLoginReturn;
        }

        set
        {
            m_bHasUserLogin = true;
            m_userLoginReturn = value;
            m_eJoinType = (eJoinType)m_userLoginReturn.Data.User.U_join_type;
            m_iUserSeq = m_userLoginReturn.Data.User.U_seq;
            m_strUserID = m_userLoginReturn.Data.User.U_id;

            Debug.LogFormat("<color=yellow>[UserLogin-U_join_type] {0}</color>", m_eJoinType);
            Debug.LogFormat("<color=yellow>[UserLogin-U_seq] {0}</color>", m_iUserSeq);
            Debug.LogFormat("<color=yellow>[UserLogin-U_id] {0}</color>", m_strUserID);
        }
    }

    /// <summary>
    /// Assigning the cache reply also sets Uptime through its property to the server's value,
    /// replacing whatever Init_ForReLogin or earlier code left there.
    /// </summary>
    public music.getCacheReturn GetCacheReturn
    {
        get
        {
            return m_getCacheReturn;
        }

        set
        {
            m_getCacheReturn = value;

            // 서버 통신을 하여 UpTime을 얻은 경우 서버 상의 UpTime으로 갱신한다.
            Uptime = m_getCacheReturn.Data.Uptime;
        }
    }

    public user.setUserGPReturn SetUserGPReturn
    {
        get
        {
            return m_setUserGPReturn;
        }

        set
        {
            m_setUserGPReturn = value;
        }
    }

    public user.subtractUserGPReturn SubtractUserGPReturn
    {
        get
        {
            return m_subtractUserGPReturn;
        }

        set
        {
            m_subtractUserGPReturn = value;
        }
    }

    public rank.getRankMainReturn GetRankMainReturn
    {
        get
        {
            return m_getRankMainReturn;
        }

        set
        {
            m_getRankMainReturn = value;
        }
    }

    public rank.getCountryRankReturn GetCountryRankReturn
    {
        get
        {
            return m_getCountryRankReturn;
        }

        set
        {
            m_getCountryRankReturn = value;
        }
    }

    public rank.getCountryMyRankReturn GetCountryMyRankReturn
    {
        get
        {
            return m_getCountryMyRankReturn;
        }

        set
        {
            m_getCountryMyRankReturn = value;
        }
    }
    #endregion Response(Setter, Getter)
}
