/*
 * Keeps a table from each popup kind to the dialog component wired in the inspector, and turns
 * open, close and back-key requests into calls on the chosen dialog. The table is filled once, on
 * Awake or on the first open request, and every registered dialog is hidden at that moment. The
 * OpenPopup overloads differ mainly in the payload they forward to the dialog's matching SetPopup;
 * the generic one first hands its payload to an input interface. Closing, by ClosePopup or the
 * Escape key, goes through the dialog's OnUIEventCancel, so the dialog's own cancel handling
 * decides what follows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds one dialog instance per eOutGamePopup value and routes every open, close and back-key
/// cancel through that table. Each dialog's own SetPopup and OnUIEventCancel decide what becomes
/// visible and what callbacks run; this class only picks the target.
/// </summary>
// Runs before the panels, so a back key that starts closing a popup leaves the panels beneath it alone.
[DefaultExecutionOrder(-1)]
public class TsUIOutGamePopupManager : MonoBehaviour
{
	//Popup
	public enum eOutGamePopup
	{
		/// <summary>
		/// None, Exit and Max get no entry in the table: of the 48 values only 45 are registered.
		/// ActivatePopup(None) therefore matches nothing and hides every dialog, while opening Exit
		/// or Max fails the key check in OpenPopup.
		/// </summary>
		None,
		Exit,
		Ok,
		OkCancel,
		OkCancel_Big,
		Confirm_DownloadAll,
		CancelDelete,
		CancelPurchase,
		SelectMusic,
		StoreMusic_Detail,
		StoreMusic_Download,
		StoreMusic_DownloadAll_MusicItem,
		StoreMusic_DownloadAll_Package,
		StoreMusic_DownloadAll_AllMusic,
		StoreMusic_DownloadAll_AllMusic_WithoutBGA,
		StoreMusic_DownloadAll_BGA,
		DownloadAll_Movie,
		StoreOffline,
		Ok_Store,
		OkCancel_Store,
		CancelPurchase_Store,
		EditMysongs_Confirm,
		Notice,
		ChangeNickname,
		Rank_Nation,
		Rank_Local,
		Rank_Individual,
		Rank_Masters,
		Ranking,
		ChangeAvatar,
		PurchaseAvatar,
		GetAvatar,
		AvatarList,
		PostBoxDetail,
		Coupon,
		PurchaseItem,
		UserProfile,
		Collection_PurcahseParts,
		Release_ExtraPattern,
		EventMode_Rewards,
		EventMode_Ranking,
		EventMode_Main,
		GetItem,
		Migration,
		Migration_SendEmail,
		Collection_ExchangeParts,
		Collection_ExchangeSubmit,
		Max,
	};

	/// <summary>
	/// Filled by Initialize with one entry per inspector field, and walked by every lookup, hide,
	/// back-key and close routine below. A value is null when its field was left unassigned;
	/// ActivatePopup and ClosePopup log such entries instead of touching them.
	/// </summary>
	private Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base> m_dicOutGamePopupList = new Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base>();
	private eOutGamePopup m_eCurrentMenu = eOutGamePopup.None;

	/// <summary>
	/// Makes Initialize run its body once; later calls from OpenPopup return early, so they cannot
	/// re-hide a dialog that is already open.
	/// </summary>
	private bool m_bInitialized = false;
 
    /// <summary>
    /// Several fields share one component type (OkCancel serves six keys, Ok two), but each field
    /// is its own key in the table, so two keys reach one object only if the inspector points both
    /// fields at it.
    /// </summary>
    public TsUIOutGamePopupManager_Ok					m_cTsUIOutGamePopupManager_Ok;
    public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_OkCancel;
	public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_OkCancel_Big;
	public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_CancelDelete;
	public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_CancelPurchase;
	public TsUIOutGamePopupManager_Confirm_DownloadAll	m_cTsUIOutGamePopupManager_Confirm_DownloadAll;
	public TsUIOutGamePopupManager_SelectMusic			m_cTsUIOutGamePopupManager_SelectMusic;
	public TsUIOutGamePopupManager_StoreMusic_Detail	m_cTsUIOutGamePopupManager_StoreMusic_Detail;
	public TsUIOutGamePopupManager_StoreMusic_Download			m_cTsUIOutGamePopupManager_StoreMusic_Download;
	public TsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem   m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem;
	public TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package	  m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_Package;
	public TsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic	  m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic; 
	public TsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic_WithoutBGA	  m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic_WithoutBGA;
	public TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA	  m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA;
	public TsUIOutGamePopupManager_DownloadAll_Movie	  m_cTsUIOutGamePopupManager_DownloadAll_Movie;
	public TsUIOutGamePopupManager_StoreOffline			m_cTsUIOutGamePopupManager_StoreOffline;
    public TsUIOutGamePopupManager_Ok					m_cTsUIOutGamePopupManager_Ok_Store;
	public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_OkCancel_Store;
	public TsUIOutGamePopupManager_OkCancel				m_cTsUIOutGamePopupManager_CancelPurchase_Store;
    public TsUIOutGamePopupManager_EditMysongs_Confirm  m_cTsUIOutGamePopupManager_EditMysongs_Confirm;
    public TsUIOutGamePopupManager_Notice               m_cTsUIOutGamePopupManager_Notice;
	public TsUIOutGamePopupManager_ChangeNickname		m_CTsUIOutGamePopupManager_ChangeNickname;
	public TsUIOutGamePopupManager_NationRanking		m_cTsUIOutGamePopupManager_NationRanking;
	public TsUIOutGamePopupManager_LocalRanking			m_cTsUIOutGamePopupManager_LocalRanking;
	public TsUIOutGamePopupManager_IndividualRanking    m_cTsUIOutGamePopupManager_IndividualRanking;
	public TsUIOutGamePopupManager_MastersRanking        m_cTsUIOutGamePopupManager_MastersRanking;
	public TsUIOutGamePopupManager_ChangeAvatar			m_cTsUIOutGamePopupManager_ChangeAvatar;
	public TsUIOutGamePopupManager_PurchaseAvatar		m_cTsUIOutGamePopupManager_PurchaseAvatar;
	public TsUIOutGamePopupManager_GetAvatar			m_cTsUIOutGamePopupManager_GetAvatar;
	public TsUIOutGamePopupManager_AvatarList			m_TsUIOutGamePopupManager_AvatarList;
	public TsUIOutGamePopupManager_PostDetail			m_cTsUIOutGamePopupManager_PostDetail;
	public TsUIOutGamePopupManager_Coupon				m_cTsUIOutGamePopupManager_Coupon;
	public TsUIOutGamePopupManager_PurchaseItem			m_cTsUIOutGamePopupManager_PurchaseItem;
	public TsUIOutGamePopupManager_UserProfile			m_TsUIOutGamePopupManager_UserProfile;
	public TsUIOutGamePopupManager_Collection_PurchaseParts		m_cTsUIOutGamePopupManager_CollectionPurchaseParts;
	public TsUIOutGamePopupManager_ReleaseExtraPattern	m_TsUIOutGamePopupManager_ReleaseExtraPattern;
	public TsUIOutGamePopupManager_Ranking				m_cTsUIOutGamePopupManager_Ranking;
	public TsUIOutGamePopupManager_EventMode_Main		m_CTsUIOutGamePopupManager_EventMode_Main;
	public TsUIOutGamePopupManager_EventMode_Ranking	m_CTsUIOutGamePopupManager_EventMode_Ranking;
	public TsUIOutGamePopupManager_EventMode_Rewards	m_CTsUIOutGamePopupManager_EventMode_Rewards;
	public TsUIOutGamePopupManager_GetItem				m_cTsUIOutGamePopupManager_GetItem;
	public TsUIOutGamePopupManager_Migration			m_cTsUIOutGamePopupManager_Migration;
	public TsUIOutGamePopupManager_Migration_SendEmail	m_cTsUIOutGamePopupManager_Migration_SendEmail;
	public TsUIOutGamePopupManager_Collection_ExchangeParts m_cTsUIOutGamePopupManager_Collection_ExchangeParts;
	public TsUIOutGamePopupManager_Collection_ExchangeSubmit m_cTsUIOutGamePopupManager_Collection_ExchangeSubmit;

	private Action m_onOK;
	private Action m_onCancel;
	private Action m_onExtend_1;

    void Awake()
    {
		// Awake runs only once the GameObject first becomes active, so each OpenPopup overload
		// calls Initialize as well, in case a caller arrives before this point.
		Initialize();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Update()
    {
        // With the manager or any of its parents hidden, the back key is ignored here.
        if ( null == this.gameObject ||
            false == this.gameObject.activeInHierarchy)
            return;

        // GetKeyDown is true only on the frame the key goes down, so holding Escape closes one
        // popup, not one per frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (true == IsActiveAnyPopup())
                OnCloseSelectedOne();
        }
	}

     /// <summary>
     /// Picks the first active dialog that the dictionary enumeration yields and asks it to cancel.
     /// With two dialogs open at once, which one closes depends on that enumeration order, not on
     /// which opened last.
     /// </summary>
     void OnCloseSelectedOne()
    {
        foreach (var value in m_dicOutGamePopupList)
        {
            if (true == value.Value.gameObject.activeInHierarchy)
            {
                // SendMessage calls OnUIEventCancel on every script on that dialog's GameObject
                // that defines it, and DontRequireReceiver keeps a GameObject without one from
                // raising an error.
                value.Value.SendMessage("OnUIEventCancel", SendMessageOptions.DontRequireReceiver);
                // Stops after one dialog, so a single press never cancels two.
                break;
            }
        }
    }

    void Initialize()
    {
		// A second call returns here, before the table is cleared and every dialog is hidden
		// again.
		if (true == m_bInitialized)
		{
			return;
		}

        // Emptied first so the Add calls below start from a blank table; Dictionary.Add throws
        // ArgumentException on a key that is already present.
        m_dicOutGamePopupList.Clear();
        // Each key is added exactly once; adding a new popup kind means a new enum value, a new
        // inspector field and a new line here, or OpenPopup for that kind fails its key check.
        m_dicOutGamePopupList.Add(eOutGamePopup.Ok, m_cTsUIOutGamePopupManager_Ok);
        m_dicOutGamePopupList.Add(eOutGamePopup.OkCancel, m_cTsUIOutGamePopupManager_OkCancel);
		m_dicOutGamePopupList.Add(eOutGamePopup.OkCancel_Big, m_cTsUIOutGamePopupManager_OkCancel_Big);
		m_dicOutGamePopupList.Add(eOutGamePopup.CancelDelete, m_cTsUIOutGamePopupManager_CancelDelete);
		m_dicOutGamePopupList.Add(eOutGamePopup.CancelPurchase, m_cTsUIOutGamePopupManager_CancelPurchase);
		m_dicOutGamePopupList.Add(eOutGamePopup.Confirm_DownloadAll, m_cTsUIOutGamePopupManager_Confirm_DownloadAll);
		m_dicOutGamePopupList.Add(eOutGamePopup.SelectMusic, m_cTsUIOutGamePopupManager_SelectMusic);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_Detail, m_cTsUIOutGamePopupManager_StoreMusic_Detail);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_Download, m_cTsUIOutGamePopupManager_StoreMusic_Download);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_MusicItem, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_Package, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_Package);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_AllMusic, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_AllMusic_WithoutBGA, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_AllMusic_WithoutBGA);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_BGA, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA);
		m_dicOutGamePopupList.Add(eOutGamePopup.DownloadAll_Movie, m_cTsUIOutGamePopupManager_DownloadAll_Movie);
		m_dicOutGamePopupList.Add(eOutGamePopup.StoreOffline, m_cTsUIOutGamePopupManager_StoreOffline);
		m_dicOutGamePopupList.Add(eOutGamePopup.Ok_Store, m_cTsUIOutGamePopupManager_Ok_Store);
		m_dicOutGamePopupList.Add(eOutGamePopup.OkCancel_Store, m_cTsUIOutGamePopupManager_OkCancel_Store);
		m_dicOutGamePopupList.Add(eOutGamePopup.CancelPurchase_Store, m_cTsUIOutGamePopupManager_CancelPurchase_Store);
		m_dicOutGamePopupList.Add(eOutGamePopup.EditMysongs_Confirm, m_cTsUIOutGamePopupManager_EditMysongs_Confirm);
		m_dicOutGamePopupList.Add(eOutGamePopup.Notice, m_cTsUIOutGamePopupManager_Notice);
		m_dicOutGamePopupList.Add(eOutGamePopup.ChangeNickname, m_CTsUIOutGamePopupManager_ChangeNickname);
		m_dicOutGamePopupList.Add(eOutGamePopup.Rank_Nation, m_cTsUIOutGamePopupManager_NationRanking);
		m_dicOutGamePopupList.Add(eOutGamePopup.Rank_Local, m_cTsUIOutGamePopupManager_LocalRanking);
		m_dicOutGamePopupList.Add(eOutGamePopup.Rank_Individual, m_cTsUIOutGamePopupManager_IndividualRanking);
		m_dicOutGamePopupList.Add(eOutGamePopup.Rank_Masters, m_cTsUIOutGamePopupManager_MastersRanking);
		m_dicOutGamePopupList.Add(eOutGamePopup.ChangeAvatar, m_cTsUIOutGamePopupManager_ChangeAvatar);
		m_dicOutGamePopupList.Add(eOutGamePopup.PurchaseAvatar, m_cTsUIOutGamePopupManager_PurchaseAvatar);
		m_dicOutGamePopupList.Add(eOutGamePopup.GetAvatar, m_cTsUIOutGamePopupManager_GetAvatar);
		m_dicOutGamePopupList.Add(eOutGamePopup.AvatarList, m_TsUIOutGamePopupManager_AvatarList);
		m_dicOutGamePopupList.Add(eOutGamePopup.PostBoxDetail, m_cTsUIOutGamePopupManager_PostDetail);
		m_dicOutGamePopupList.Add(eOutGamePopup.Coupon, m_cTsUIOutGamePopupManager_Coupon);
		m_dicOutGamePopupList.Add(eOutGamePopup.PurchaseItem, m_cTsUIOutGamePopupManager_PurchaseItem);
		m_dicOutGamePopupList.Add(eOutGamePopup.UserProfile, m_TsUIOutGamePopupManager_UserProfile);
		m_dicOutGamePopupList.Add(eOutGamePopup.Collection_PurcahseParts, m_cTsUIOutGamePopupManager_CollectionPurchaseParts);
		m_dicOutGamePopupList.Add(eOutGamePopup.Release_ExtraPattern, m_TsUIOutGamePopupManager_ReleaseExtraPattern);
		m_dicOutGamePopupList.Add(eOutGamePopup.Ranking, m_cTsUIOutGamePopupManager_Ranking);
		m_dicOutGamePopupList.Add(eOutGamePopup.EventMode_Rewards, m_CTsUIOutGamePopupManager_EventMode_Rewards);
		m_dicOutGamePopupList.Add(eOutGamePopup.EventMode_Ranking, m_CTsUIOutGamePopupManager_EventMode_Ranking);
		m_dicOutGamePopupList.Add(eOutGamePopup.EventMode_Main, m_CTsUIOutGamePopupManager_EventMode_Main);
		m_dicOutGamePopupList.Add(eOutGamePopup.GetItem, m_cTsUIOutGamePopupManager_GetItem);
		m_dicOutGamePopupList.Add(eOutGamePopup.Migration, m_cTsUIOutGamePopupManager_Migration);
		m_dicOutGamePopupList.Add(eOutGamePopup.Migration_SendEmail, m_cTsUIOutGamePopupManager_Migration_SendEmail);
		m_dicOutGamePopupList.Add(eOutGamePopup.Collection_ExchangeParts, m_cTsUIOutGamePopupManager_Collection_ExchangeParts);
		m_dicOutGamePopupList.Add(eOutGamePopup.Collection_ExchangeSubmit, m_cTsUIOutGamePopupManager_Collection_ExchangeSubmit);
	
        // Must follow the Add calls: with the table full, None matches no key, so all 45 dialogs
        // start hidden.
        ActivatePopup(eOutGamePopup.None);
		m_bInitialized = true;
	}

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it goes through the
    /// same guarded setup.
    /// </summary>
    void Reset()
    {
		Initialize();
	}

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so a dialog whose own object is
    /// active under a hidden parent counts as closed. Returns at the first active dialog found,
    /// false for none.
    /// </summary>
    public bool IsActiveAnyPopup()
    {
        foreach (var value in m_dicOutGamePopupList)
        {
            if (true == value.Value.gameObject.activeInHierarchy)
                return true;
        }

        return false;
    }

    void ActivateAll(bool _bActive)
    {
        foreach (var value in m_dicOutGamePopupList)
        {
            TsUtil.Activate(value.Value.gameObject, _bActive);
        }
    }

    /// <summary>
    /// 모든 팝업창을 비활성화하고 지정된 팝업창만 활성화함
    /// </summary>
    /// <param name="_eOutGamePopup"></param> 활성화 시키는 팝업창
    void ActivatePopup(eOutGamePopup _eOutGamePopup)
    {
        // Shows the one dialog whose key matches and hides the rest; for example, Ok shows the Ok
        // dialog and hides the other 44, and None hides all 45.
        foreach (var value in m_dicOutGamePopupList)
        {
			if (null == value.Value)
			{
				// An unassigned entry is logged and skipped; the loop goes on with the remaining
				// dialogs.
				Debug.LogError("Not Found ActivatePopup");
			}
			else if (value.Key == _eOutGamePopup)
            {
                TsUtil.Activate(value.Value.gameObject, true);
			}
            else
            {
                TsUtil.Activate(value.Value.gameObject, false);
			}
        }
    }

	//--------------------------------------------------------------
	/// <summary>
	/// 지정된 팝업 닫기
	/// </summary>
    public void ClosePopup(eOutGamePopup _eOutGamePopup)
    {
        // Finds the entry for the given key and cancels it through OnUIEventCancel, the same
        // handler the back key reaches, so the dialog runs its own cancel path rather than just
        // being hidden. A key with no entry, such as None, does nothing.
        foreach (var value in m_dicOutGamePopupList)
        {
            if (null == value.Value)
            {
                Debug.LogError("Not Found ActivatePopup");
            }
            else if (value.Key == _eOutGamePopup)
            {
				// Called directly on the base type, so only this dialog's own handler runs,
				// whether or not the dialog is currently visible.
				value.Value.OnUIEventCancel();
                break;
            }
        }
	}

    //Null, 입력 파라미터 없음
    public void OpenPopup(eOutGamePopup _ePopup, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
		const bool bBlurShot = true;

        // Builds the table if Awake has not run yet; otherwise this returns at once.
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        // Debug.Assert only logs a failure and does not stop the call, so for a key with no entry,
        // such as Exit, the dictionary indexer below throws KeyNotFoundException.
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		// An unassigned entry is logged and the call ends without showing anything.
		if (null == m_dicOutGamePopupList[_ePopup])
		{
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
			return;
		}

		SetBlur(m_dicOutGamePopupList[_ePopup]);
        // The dialog receives the three callbacks, any of which may be null, and decides itself
        // what it shows and when each callback fires.
        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }

	//Action<string>, 입력 파라미터 없음
	public void OpenPopup(eOutGamePopup _ePopup, Action<string> _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		if (null == m_dicOutGamePopupList[_ePopup])
		{
			Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
			return;
		}

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// A lambda with one string parameter, such as s => Save(s), binds to this overload, while
		// a parameterless lambda binds to the Action one above, so the lambda's shape decides
		// which SetPopup the dialog receives.
		m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
	}
    //string, 입력 파라미터 한 줄
    public void OpenPopup(eOutGamePopup _ePopup, string _strMessage, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		// Unlike the Action overloads, this one does not check for a null entry, so the dialog for
		// this key must be assigned in the inspector.
		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// A string argument picks this overload over OpenPopup<T>, because C# prefers the
		// non-generic method when both match exactly.
		m_dicOutGamePopupList[_ePopup].SetPopup(_strMessage, _onOK, _onCancel, _onExtend_1);
    }

    //string, string 입력 파라미터 두 줄
    public void OpenPopup(eOutGamePopup _ePopup, string _strTitle, string _strDescription, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Title and description are forwarded in that order.
		m_dicOutGamePopupList[_ePopup].SetPopup(_strTitle, _strDescription, _onOK, _onCancel, _onExtend_1);
    }

    //MusicItemData
    public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Passed on by reference, so whatever the dialog assigns to the parameter reaches the
		// caller's variable.
		m_dicOutGamePopupList[_ePopup].SetPopup(ref _cMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

	public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, eRankingType type, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Same as the overload above, plus the ranking type that the dialog uses.
		m_dicOutGamePopupList[_ePopup].SetPopup(ref _cMusicItemData,type, _onOK, _onCancel, _onExtend_1);
	}
	
    //StoreMusicItemData
    public void OpenPopup(eOutGamePopup _ePopup, ref TsStoreMusicItemData _cStoreMusicItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Also forwarded by reference, with the same effect on the caller's variable.
		m_dicOutGamePopupList[_ePopup].SetPopup(ref _cStoreMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

    //List<MusicItemData>
    public void OpenPopup(eOutGamePopup _ePopup, List<TsMusicItemData> _listMusicItemDataList, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// The list itself is forwarded, not a copy, so changes made by either side are visible to
		// the other.
		m_dicOutGamePopupList[_ePopup].SetPopup(_listMusicItemDataList, _onOK, _onCancel, _onExtend_1);
    }

	public void OpenPopup(eOutGamePopup _ePopup, List<string> _listDownloadMovieList, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// A List<string> argument picks this overload over OpenPopup<T> and over the
		// TsMusicItemData list overload, since only this one matches its element type.
		m_dicOutGamePopupList[_ePopup].SetPopup(_listDownloadMovieList, _onOK, _onCancel, _onExtend_1);
	}

	//StorePackageItemData
	public void OpenPopup(eOutGamePopup _ePopup, ref TsStorePackageItemData _cStorePackageItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Forwarded by reference, like the other item-data overloads.
		m_dicOutGamePopupList[_ePopup].SetPopup(ref _cStorePackageItemData, _onOK, _onCancel, _onExtend_1);
	}

	//AvatarItemData
	public void OpenPopup(eOutGamePopup _ePopup, ref TsAvatarItemData _cAvatarItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Forwarded by reference, like the other item-data overloads.
		m_dicOutGamePopupList[_ePopup].SetPopup(ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
	}

	// URL
	public void OpenWebView(eOutGamePopup _ePopup, string _strURL, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null )
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert (null != m_dicOutGamePopupList);
		Debug.Assert (true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// Goes to the dialog's OpenWebView instead of SetPopup; the dialog itself decides how to
		// load and show the URL.
		m_dicOutGamePopupList[_ePopup].OpenWebView(_strURL, _onOK, _onCancel, _onExtend_1);
	}

	//input interface 
	public void OpenPopup<T>(eOutGamePopup _ePopup, T data, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		const bool bBlurShot = true;

		Initialize();

		Debug.Assert(null != m_dicOutGamePopupList);
		Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		if (null == m_dicOutGamePopupList[_ePopup])
		{
			Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
			return;
		}

		SetBlur(m_dicOutGamePopupList[_ePopup]);

		// Only dialogs that implement the input interface for this exact T accept the data; for
		// any other dialog the cast yields null and the data is dropped without a message.
		ITsPopupInputInterface<T> p = m_dicOutGamePopupList[_ePopup] as ITsPopupInputInterface<T>;
		if (null != p)
		{
			// Runs before SetPopup so the data is already in place when the dialog sets itself up.
			p.SetInfo(data);
		}

		// Called whether or not the data was accepted, so the dialog still opens with its
		// callbacks.
		m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
	}

    public void OpenPopup(eOutGamePopup _ePopup, int _iMusicCount, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        const bool bBlurShot = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(true == m_dicOutGamePopupList.ContainsKey(_ePopup));

		SetBlur(m_dicOutGamePopupList[_ePopup]);
		// An int argument binds here instead of OpenPopup<T>, because the non-generic method wins
		// when both match exactly.
		m_dicOutGamePopupList[_ePopup].SetPopup(_iMusicCount, _onOK, _onCancel, _onExtend_1);
    }

	private void SetBlur(TsUIOutGamePopupManager_Base basePopup)
	{
	}
}
