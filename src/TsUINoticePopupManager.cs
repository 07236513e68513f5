/*
 * Shows one notice each time the popup is enabled, and turns clicks into navigation. Initialize
 * resets the current notice and hides both textures. It shows the offline placeholder when there
 * is no internet reachability, when the notice table is missing or empty, or when no random notice
 * is returned. Otherwise it logs a view analytics event and loads the notice image as a server
 * asset bundle. A click opens an http or https location in the browser, or treats the location as
 * an ePanelOutGame menu name, then closes the popup. "Don't show today" saves today's date and
 * closes the popup.
 */
using UnityEngine;
using System;

public class TsUINoticePopupManager : TsUIOutGamePopupManager_Base
{
  public    UITexture   m_textureNotice_Offline;
  public    UITexture   m_textureNotice_Online;
  /// <summary>
  /// Holds the notice picked on the last open. It stays null while the placeholder is shown, and
  /// then clicks do nothing.
  /// </summary>
  NoticeData            m_cCurrentNoticeData;
  void OnEnable()
  {
    // Runs on every activation, so each opening can pick a different random notice.
    Initialize();

  }
  void OnDisable()
  {
  }
  void Initialize()
  {
    m_cCurrentNoticeData = null;

      TsUtil.Activate(m_textureNotice_Offline.gameObject, false);
      TsUtil.Activate(m_textureNotice_Online.gameObject, false);

    // Only NotReachable selects offline; any other reachability value tries the online notice.
    if(UnityEngine.NetworkReachability.NotReachable == TsUtil.GetInternetReachability())
    {
      OpenNotice_Offline();
    }
    else
    {
      OpenNotice_Online();        
    }    
  }

  //---------------------------------------------------------------------
  // @Popup
  //---------------------------------------------------------------------
  public override void SetPopup( Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null )
  {
    m_onOK = _onOK;
    m_onCancel = _onCancel;
    m_onExtend_1 = _onExtend_1;
    ActivateMine(true);

  }

  //---------------------------------------------------------------------
  // @Notice
  //---------------------------------------------------------------------
  void OpenNotice_Offline()
  {
    TsUtil.Activate(m_textureNotice_Offline.gameObject, true);
  }
  void OpenNotice_Online()
  {
    NoticeTable kNoticeTalbe = SGT.Table.GetTable<NoticeTable>();
    // A missing or empty table shows the placeholder without attempting a pick.
    if(kNoticeTalbe.DicNoticeTable == null || kNoticeTalbe.DicNoticeTable.Count <= 0) 
    {
      OpenNotice_Offline();
      return;
    }
  
    m_cCurrentNoticeData = kNoticeTalbe.GetRandomNoticeData();
    if(null == m_cCurrentNoticeData)
    {
      OpenNotice_Offline();
      return;
    }
    // The view is logged once a notice is chosen and before its image loads, so it counts even if
    // the load never completes.
    OnLogNotice_View(ref m_cCurrentNoticeData);

      SetTexture(m_cCurrentNoticeData.strImageURL);
  }

  void SetTexture(string _strNoticeName)
  {
    Debug.Assert(null != m_textureNotice_Online);

      LoadAsyncTexture_Server(_strNoticeName);
  }

  void LoadAsyncTexture_Server(string _strNoticeName)
  {
    //! 공지 이미지는 LocalAssetBundle 로 처리하지 않는다.
    string kBundleName = (string.Format("{0}", _strNoticeName));
    string kPath = (string.Format("{0}/{1}.ab", TsPath.GetPathOfNotice(), kBundleName));

    SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(kPath, kBundleName, OnCompleteBanner);
  }

  void OnCompleteBanner(Texture _cTexture)
  {
    // Returns early if the reference is unassigned or destroyed before the asynchronous callback
    // arrives.
    if(null == m_textureNotice_Online) return;

    m_textureNotice_Online.mainTexture = _cTexture;
    TsUtil.Activate(m_textureNotice_Online.gameObject, true);
      
  }

  //---------------------------------------------------------------------
  // UI Action
  //---------------------------------------------------------------------
  void MoveMenu(string _strPanelOutGameMenu)
  {
    // The location string is converted to a menu enum. A value such as "Ranking" opens the
    // ranking, and values outside these four cases open nothing here.
    switch(TsUtil.StringToEnum<ePanelOutGame>(_strPanelOutGameMenu))
    {
    case ePanelOutGame.Store:     SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Home);  break;
    case ePanelOutGame.MoreGames: SGT.UIOutGame.OpenMoreGames();         break;
    case ePanelOutGame.Settings:  SGT.UIOutGame.OpenPanelSettings();     break;
    case ePanelOutGame.Ranking:   SGT.UIOutGame.OpenRanking();           break;
    }
  }

  void OnEventClick()
  {
    if(null == m_cCurrentNoticeData) return;
    // Without a location, a click neither logs nor closes the popup.
    if(string.IsNullOrEmpty(m_cCurrentNoticeData.strLocationURL)) return;

    OnLogNotice_Click(ref m_cCurrentNoticeData);

    if(m_cCurrentNoticeData.strLocationURL.StartsWith("http://")  || 
       m_cCurrentNoticeData.strLocationURL.StartsWith("https://") )
    {
      TsUtil.OpenURL(m_cCurrentNoticeData.strLocationURL);
    }
    else
    {
      MoveMenu(m_cCurrentNoticeData.strLocationURL);      
    }
    // The popup closes after either kind of navigation.
    OnUIEventCancel();
  }


  void OnEventDontShowToday()
  {
    // Saves today's year-month-day string through the data layer, then closes the popup the same
    // way as cancel.
    string strYMD = TsUtil.GetNowYearMonthDay();
    SGT.Data.Save_NoticeDontShowDay(strYMD);

    OnUIEventCancel();
  }


  void OnLogNotice_View(ref NoticeData _cCurrentNoticeData)
  {
    if(null == _cCurrentNoticeData) return;

    // The label joins the notice name and the GeoIP country with an underscore, so "Summer" and
    // "KR" give "Summer_KR".
    string strData = string.Format("{0}_{1}", _cCurrentNoticeData.strNoticeName, SGT.Global.GeoIPCountry );
    SGT.Analytics.LogEvent( "OutGame", "Notice_View", strData);
  }
  void OnLogNotice_Click(ref NoticeData _cCurrentNoticeData)
  {
    if(null == _cCurrentNoticeData) return;

    string strData = string.Format("{0}_{1}", _cCurrentNoticeData.strNoticeName, SGT.Global.GeoIPCountry );
    SGT.Analytics.LogEvent( "OutGame", "Notice_Click", strData);
  }

  //---------------------------------------------------------------------
  // UI Action
  //---------------------------------------------------------------------
  public void OnUIEventClick()
  {
    // Public methods are entry points for UI bindings and forward to the private handlers.
    OnEventClick();
  }

  public void OnUIEventDontShowToday()
  {
    OnEventDontShowToday();
  }

}
