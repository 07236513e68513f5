/*
 * Wraps each user-related server call in a Req method paired with an OnRecv overload on the
 * singleton API server. Every Req method builds a request whose Call is its own type name and
 * fills identity fields from UserSeq, UserID, JoinType and the device. It then adds its payload
 * and hands the request to SendReq with a success lambda, an error lambda, the popup flag,
 * SGT.Global.Language and a reconnect lambda. On success the matching OnRecv runs before the
 * caller's callback, so cached fields and tables such as UserInfoTable are already updated when
 * the caller sees the result. On error, OnErrorCommon is asked first, and the caller's onError
 * runs only when it returns false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static SGT;

public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
    /// <summary>
    /// The popup flag defaults to true here, and the same value goes both to SendReq and, on an
    /// unhandled error, to the caller's onError.
    /// </summary>
    public void ReqSetUserGP(int _iUserGP, Action<user.setUserGPReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
    {
        TsUtil.Log("[ReqSetUserGP] " + GetStartTime());
        var req = new user.setUserGP();
        // Call takes the runtime class name, so for this request it is "setUserGP". Every Req
        // method below follows this pattern, so renaming a request class changes this string.
        req.Call = req.GetType().Name;
        req.Data = new user.setUserGPDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        // Uuid depends on JoinType, so the same user can produce a different value under a
        // different join type.
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Gp = _iUserGP;
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        // SendReq receives this as its reconnect callback. It rewrites only the identity fields on
        // the same request object, so the payload (Gp here) is kept while session values are read
        // again at the time it runs.
        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        // OnRecv runs first so that SetUserGPReturn is set before the caller's onRecv reads
        // anything.
        SendReq<user.setUserGP, user.setUserGPReturn>(req, (r, a) => {
            OnRecv(r, a);
            onRecv(a);
            }, (r, e) => {
				// The false argument is passed on every call in this file. The caller's onError is
				// reached only when OnErrorCommon returns false.
				if(!OnErrorCommon(r, e, false) )
				{
					onError(e, _bUseOpenPopup);
				}
        }, _bUseOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.setUserGP req, user.setUserGPReturn data)
    {
        TsUtil.Log("[ReqSetUserGP-OnRecv] " + GetEndTime());

        // Holds the most recent response and is overwritten on every success, with no null check.
        SetUserGPReturn = data;
    }

    /// <summary>
    /// Unlike ReqSetUserGP, the popup flag has no default, so every caller must choose it.
    /// </summary>
    public void ReqSubtractUserGP(int _iSubtractUserGP, Action<user.subtractUserGPReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup)
    {
        TsUtil.Log("[ReqSubtractUserGP] " + GetStartTime());
        var req = new user.subtractUserGP();
        req.Call = req.GetType().Name;
        req.Data = new user.subtractUserGPDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        // The amount is set once and is not touched by the reconnect lambda, so a rebuilt request
        // still carries the original amount.
        req.Data.Gp = _iSubtractUserGP;
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.subtractUserGP, user.subtractUserGPReturn>(req, (r, a) => {
            OnRecv(r, a);
            onRecv(a);
            }, (r, e) => {
                if (!OnErrorCommon(r, e, false))
                {
				    onError(e, _bUseOpenPopup);
				}
        }, _bUseOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.subtractUserGP req, user.subtractUserGPReturn data)
    {
        TsUtil.Log("[ReqSubtractUserGP-OnRecv] " + GetEndTime());

        // Cached on the class in the same way SetUserGPReturn is; each success replaces the
        // previous value.
        SubtractUserGPReturn = data;
    }

    public void ReqUpdateAchievement(int _iCompletedAchievementIndex, Action<user.updateAchievementReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
    {
        TsUtil.Log("[ReqUpdateAchievement] " + GetStartTime());
        var req = new user.updateAchievement();
        req.Call = req.GetType().Name;
        req.Data = new user.updateAchievementDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // The index is narrowed to short, so it must lie in −32768..32767. In an unchecked context
        // 40000 would become −25536.
        req.Data.Achievement = (short)_iCompletedAchievementIndex;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.updateAchievement, user.updateAchievementReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
			if(!OnErrorCommon(r, e, false) )
			{
				onError(e, _bUseOpenPopup);
			}
        }, _bUseOpenPopup, SGT.Global.Language, _reConnect);
    }

    /// <summary>
    /// Only logs; nothing is cached or applied to tables, so the caller's onRecv is the only
    /// consumer of the response.
    /// </summary>
    public void OnRecv(user.updateAchievement req, user.updateAchievementReturn data)
    {
        TsUtil.Log("[ReqUpdateAchievement-OnRecv] " + GetEndTime());
    }

    /// <summary>
    /// The caller's list is passed by ref, but only its reference is stored below. No new list is
    /// assigned back to the caller.
    /// </summary>
    public void ReqMusicPointReview(ref List<user.reviewDataList> _listReviewPointList, Action<user.musicPointReviewReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
    {
        TsUtil.Log("[ReqMusicPointReview] " + GetStartTime());
        var req = new user.musicPointReview();
        req.Call = req.GetType().Name;
        req.Data = new user.musicPointReviewDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // This assigns the list reference and does not copy it, so later edits the caller makes to
        // the list are visible through req.Data.Review_point.
        req.Data.Review_point = _listReviewPointList;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.musicPointReview, user.musicPointReviewReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
			if(!OnErrorCommon(r, e, false) )
			{
				onError(e, _bUseOpenPopup);
			}			
        }, _bUseOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.musicPointReview req, user.musicPointReviewReturn data)
    {
        TsUtil.Log("[ReqMusicPointReview-OnRecv] " + GetEndTime());
    }

    /// <summary>
    /// Requests missions for one music index and difficulty, with the Up and Down limits passed
    /// through unchanged. The popup flag is required.
    /// </summary>
    public void ReqChallengeMissionList(int _iMusicIndex, eDifficulty _eDifficulty, int _iUpLimit, int _iDownLimit, Action<user.challengeMissionListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqChallengeMissionList] " + GetStartTime());
        var req = new user.challengeMissionList();
        req.Call = req.GetType().Name;
        req.Data = new user.challengeMissionListDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        req.Data.Music_idx = _iMusicIndex;
        // The difficulty is sent as the numeric value of the eDifficulty member, narrowed to
        // short.
        req.Data.Difficulty = (short)_eDifficulty;
        req.Data.Up = _iUpLimit;
        req.Data.Down = _iDownLimit;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.challengeMissionList, user.challengeMissionListReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    /// <summary>
    /// Merges the mission list into ChallengeMissionListTable. If that table is not registered, the
    /// data is not stored, but the caller's onRecv still receives it.
    /// </summary>
    public void OnRecv(user.challengeMissionList req, user.challengeMissionListReturn data)
    {
        TsUtil.Log("[ReqChallengeMissionList-OnRecv] " + GetEndTime());

        ChallengeMissionListTable table = Table.GetTable<ChallengeMissionListTable>();
        if (table != null)
        {
            // The whole response is passed on, so the table must handle a null response or null
            // Data itself; this handler has no guard.
            table.LoadServerData(data);
        }
    }

    /// <summary>
    /// The popup flag defaults to false here, as in ReqCheckPurchased; the other requests either
    /// require it or default it to true.
    /// </summary>
    public void ReqUpdateNickName(string _strNickName, Action<user.updateNickNameReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = false)
    {
        TsUtil.Log("[ReqUpdateNickName] " + GetStartTime());
        var req = new user.updateNickName();
        req.Call = req.GetType().Name;
        req.Data = new user.updateNickNameDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        req.Data.Nickname = _strNickName;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.updateNickName, user.updateNickNameReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.updateNickName req, user.updateNickNameReturn data)
    {
        TsUtil.Log("[ReqUpdateNickName-OnRecv] " + GetEndTime());

        // An empty response leaves the table and the notifier untouched. The caller's onRecv still
        // runs afterward with that same empty response.
        if (data == null || data.Data == null)
        {
            return;
        }

        // The local table is updated first; the notification below happens only when the table
        // exists.
        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            // The nickname comes from the server response rather than from _strNickName, so the
            // stored value is what the server accepted.
            userInfoTable.UpdateNickname(data.Data.Nickname);

            // 닉네임 바뀐 사실을 알림
            TsMonoSingleton<TsNEManagerSGT>.Instance.UpdateNickName(data.Data.Nickname);
        }
    }

    public void ReqUpdateAvatar(int _iAvatarIndex, Action<user.updateAvatarReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqUpdateAvatar] " + GetStartTime());
        var req = new user.updateAvatar();
        req.Call = req.GetType().Name;
        req.Data = new user.updateAvatarDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // Avatar index narrowed to short, with the same −32768..32767 range as the achievement
        // index.
        req.Data.U_avatar = (short)_iAvatarIndex;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.updateAvatar, user.updateAvatarReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.updateAvatar req, user.updateAvatarReturn data)
    {
        TsUtil.Log("[ReqUpdateAvatar-OnRecv] " + GetEndTime());

        // Keeps the last updateAvatar response on the class. No table is changed here, so avatar
        // display relies on whoever reads UpdateAvatarReturn or the caller's callback.
        UpdateAvatarReturn = data;
    }

    public void ReqBuyAvatar(int _iAvatarIndex, Action<user.buyAvatarReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqBuyAvatar] " + GetStartTime());
        var req = new user.buyAvatar();
        req.Call = req.GetType().Name;
        req.Data = new user.buyAvatarDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // The buy request names its avatar field Idx, whereas updateAvatar uses U_avatar; both are
        // narrowed to short.
        req.Data.Idx = (short)_iAvatarIndex;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.buyAvatar, user.buyAvatarReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.buyAvatar req, user.buyAvatarReturn data)
    {
        TsUtil.Log("[ReqBuyAvatar-OnRecv] " + GetEndTime());

        // On an empty response nothing is granted locally, neither the avatar nor the new
        // balances.
        if (data == null || data.Data == null)
        {
            return;
        }

        UserAvatarTable userAvatarTable = Table.GetTable<UserAvatarTable>();
        if (userAvatarTable != null)
        {
            // Adds the avatar index returned by the server, not the one requested, so the local
            // list follows what the server recorded.
            userAvatarTable.AddUserAvatar_Server(data.Data.Avatar_idx);
        }

        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            // Replaces GP, CP and MP with the server totals after the purchase, rather than
            // subtracting a price locally. Credit is not set here, unlike in the package and item
            // handlers.
            userInfoTable.SetUserGP((int)data.Data.U_gold);
            userInfoTable.SetUserCP((int)data.Data.U_cp);
			userInfoTable.SetUserMP((int)data.Data.U_mp);
        }
    }

    /// <summary>
    /// Fetches the full owned-avatar list; the popup flag is required.
    /// </summary>
    public void ReqUserAvatarList(Action<user.userAvatarListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqUserAvatarList] " + GetStartTime());
        var req = new user.userAvatarList();
        req.Call = req.GetType().Name;
        req.Data = new user.userAvatarListDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.userAvatarList, user.userAvatarListReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.userAvatarList req, user.userAvatarListReturn data)
    {
        TsUtil.Log("[ReqUserAvatarList-OnRecv] " + GetEndTime());

        if (data == null || data.Data == null)
        {
            return;
        }

        UserAvatarTable userAvatarTable = Table.GetTable<UserAvatarTable>();
        if (userAvatarTable != null)
        {
            // The full response goes to the table, which loads it as server data, unlike
            // AddUserAvatar_Server in the buy handler, which adds one index.
            userAvatarTable.LoadServerData(data);
        }
    }

    /// <summary>
    /// Carries only identity fields and no payload.
    /// </summary>
    public void ReqUserDel(Action<user.userDelReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqUserDel] " + GetStartTime());
        var req = new user.userDel();
        req.Call = req.GetType().Name;
        req.Data = new user.userDelDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.userDel, user.userDelReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    /// <summary>
    /// Only logs; nothing local is cleared here, so any reset after deletion is up to the caller's
    /// onRecv.
    /// </summary>
    public void OnRecv(user.userDel req, user.userDelReturn data)
    {
        TsUtil.Log("[ReqUserDel-OnRecv] " + GetEndTime());
    }


    public void ReqGetAllPoint(Action<user.getAllPointReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
    {
        TsUtil.Log("[ReqGetAllPoint] " + GetStartTime());
        var req = new user.getAllPoint();
        req.Call = req.GetType().Name;
        req.Data = new user.getAllPointDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.getAllPoint, user.getAllPointReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.getAllPoint req, user.getAllPointReturn data)
    {
        TsUtil.Log("[ReqGetAllPoint-OnRecv] " + GetEndTime());

        // Stored before the null check, so an empty response still replaces the previous
        // GetAllPointReturn.
        GetAllPointReturn = data;

        if( data == null || data.Data == null )
            return;

        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if( userInfoTable != null)
        {
            // Point totals go to UserInfoTable from the full response.
            userInfoTable.UpdateServerData_AllPoint(data);
        }

        // Credit is updated only when a TsCreditManagerSGT instance exists, and here it is given
        // the response data.
        if(TsCreditManagerSGT.Exists)
        {
            Credit.UpdateServerData_Credit(data);
        }

    }

    public void ReqUseCredit(int _iUseCredit, Action<user.useCreditReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqUseCredit] " + GetStartTime());
        var req = new user.useCredit();
        req.Call = req.GetType().Name;
        req.Data = new user.useCreditDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // Credit amount to use is sent as int and, like the other payloads, is not refreshed by
        // the reconnect lambda.
        req.Data.Credit = _iUseCredit;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.useCredit, user.useCreditReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.useCredit req, user.useCreditReturn data)
    {
        TsUtil.Log("[ReqUseCredit-OnRecv] " + GetEndTime());

        if( data == null || data.Data == null )
            return;

        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if( userInfoTable != null)
        {
            // The useCredit response is passed to the same-named method used for getAllPoint, so
            // both responses update UserInfoTable through UpdateServerData_AllPoint.
            userInfoTable.UpdateServerData_AllPoint(data);
        }

        if(TsCreditManagerSGT.Exists)
        {
            // Unlike the getAllPoint handler, no response data is passed to Credit here;
            // UpdateCredit_Server is called with no arguments after the table update above.
            Credit.UpdateCredit_Server();
        }

    }

    public void ReqBuyPackage(short storeType, long productID, Action<user.buyPackageReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqBuyPackage] " + GetStartTime());
        var req = new user.buyPackage();
        req.Call = req.GetType().Name;
        req.Data = new user.buyPackageDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // Store type and product id are sent as given, with no narrowing, unlike the item and
        // avatar indices.
        req.Data.Store_idx = storeType;
        req.Data.Product_id = productID;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.buyPackage, user.buyPackageReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.buyPackage req, user.buyPackageReturn response)
    {
        TsUtil.Log("[ReqBuyPackage-OnRecv] " + GetEndTime());

        // This reads response.Data without the null guard used in the avatar handlers, so it
        // expects a populated response.
        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            // All four balances, credit included, are set from the server totals returned by the
            // purchase.
            userInfoTable.SetUserCredit((int)response.Data.U_credit);
            userInfoTable.SetUserGP((int)response.Data.U_gold);
            userInfoTable.SetUserCP((int)response.Data.U_cp);
			userInfoTable.SetUserMP((int)response.Data.U_mp);
        }

        UserMusicTable userMusicTable = Table.GetTable<UserMusicTable>();
        if (userMusicTable != null)
        {
            // The whole response goes to the music table so that any music granted by the package
            // is registered there.
            userMusicTable.RegMusicForGameAsset(response);
        }
    }

    public void ReqBuyItem(long itemIdx, Action<user.buyItemReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqBuyPackage] " + GetStartTime());
        var req = new user.buyItem();
        req.Call = req.GetType().Name;
        req.Data = new user.buyItemDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        // The long item index is narrowed to short, so values outside −32768..32767 do not reach
        // the server intact.
        req.Data.Idx = (short)itemIdx;

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.buyItem, user.buyItemReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.buyItem req, user.buyItemReturn response)
    {
        TsUtil.Log("[ReqBuyPackage-OnRecv] " + GetEndTime());

        // As in the package handler, response.Data is read without a guard, and credit, GP, CP and
        // MP are all replaced with server totals.
        UserInfoTable userInfoTable = Table.GetTable<UserInfoTable>();
        if (userInfoTable != null)
        {
            userInfoTable.SetUserCredit((int)response.Data.U_credit);
            userInfoTable.SetUserGP((int)response.Data.U_gold);
            userInfoTable.SetUserCP((int)response.Data.U_cp);
            userInfoTable.SetUserMP((int)response.Data.U_mp);
        }
    }

    /// <summary>
    /// Carries only identity fields; the popup flag is required.
    /// </summary>
    public void ReqGetDiamondBonus(Action<user.getDiamondBonusReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
    {
        TsUtil.Log("[ReqGetDiamondBonus] " + GetStartTime());
        var req = new user.getDiamondBonus();
        req.Call = req.GetType().Name;
        req.Data = new user.getDiamondBonusDataInfo();
        req.Data.U_seq = UserSeq;
        req.Data.U_id = UserID;
        req.Data.Uuid = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        Action _reConnect = () =>
        {
            req.Data.U_seq = UserSeq;
            req.Data.U_id = UserID;
            req.Data.Uuid = TsUtil.GetUUID(JoinType);
            req.Data.Device_uuid = TsUtil.GetDeviceUUID();
        };

        SendReq<user.getDiamondBonus, user.getDiamondBonusReturn>(req, (r, a) =>
        {
            OnRecv(r, a);
            onRecv(a);
        }, (r, e) =>
        {
            if (!OnErrorCommon(r, e, false))
            {
                onError(e, _isOpenPopup);
            }
        }, _isOpenPopup, SGT.Global.Language, _reConnect);
    }

    public void OnRecv(user.getDiamondBonus req, user.getDiamondBonusReturn response)
    {
        TsUtil.Log("[ReqGetDiamondBonus-OnRecv] " + GetEndTime());

        // Stores the response in API.GetDiamondBonusReturn; no table is updated here, so balances
        // change locally only through another call such as ReqGetAllPoint or through the caller.
        API.GetDiamondBonusReturn = response;
    }
}
