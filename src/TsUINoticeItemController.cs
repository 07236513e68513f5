/*
 * Shows one notice item as either an offline placeholder texture or an online image loaded as a
 * server asset bundle, and forwards clicks to static events that other code subscribes to. SetData
 * hides both textures, stores the data and picks a path: null data or an empty image name shows
 * the placeholder, anything else starts the load. If the item is inactive in the hierarchy, the
 * load is deferred through a flag and started on the next OnEnable. When the load completes,
 * OnCompleteBanner shows the online texture and clears the flag.
 */
using System;
using UnityEngine;

public class TsUINoticeItemController : MonoBehaviour
{
  public UITexture     m_textureNotice_Offline;
  public UITexture     m_textureNotice_Online;
  public GameObject    m_goOfflineMode;
  NoticeData           m_cNoticeData;
  /// <summary>
  /// True only while a texture load waits for the object to become active. OnEnable consumes it,
  /// and SetData, OnDisable and OnCompleteBanner clear it.
  /// </summary>
  bool                 m_bDelayedLoadTexture;
  
  /// <summary>
  /// The static events are shared by every item. The data is passed by ref, so a handler that
  /// assigns the parameter replaces this item's stored notice.
  /// </summary>
  public delegate void OnClickNoticeDelegate(ref NoticeData _cNoticeData);
  public static event  OnClickNoticeDelegate OnClickNoticeEvent;

  public delegate void OnLogNoticeViewDelegate(ref NoticeData _cNoticeData);
  public static event  OnLogNoticeViewDelegate OnLogNoticeViewEvent;

  public delegate void OnLogNoticeClickDelegate(ref NoticeData _cNoticeData);
  public static event  OnLogNoticeClickDelegate OnLogNoticeClickEvent;

  void Start()
  {
    
  }
  void OnEnable()
  {
    // Starts the load that SetTexture postponed, using the data stored by the last SetData.
    if(m_bDelayedLoadTexture) SetTexture(m_cNoticeData);
  }
  void OnDisable()
  {
    m_bDelayedLoadTexture =  false;
  }
  public void SetData(NoticeData _cNoticeData)
  {
    m_cNoticeData = _cNoticeData;
    m_bDelayedLoadTexture = false;
    // Both textures are hidden first so a reused item never shows the previous notice's image
    // while the new one loads.
    TsUtil.Activate(m_textureNotice_Online.gameObject, false);
    TsUtil.Activate(m_textureNotice_Offline.gameObject, false);
    if(null == _cNoticeData) 
    {
      SetNotice_Offline();
    }
    else
    {
      SetNoticeData_Online();
    }
    InitSelectMode();
  }

  void InitSelectMode()
  {
    Debug.Assert(null != m_goOfflineMode);
    // The offline-mode button follows the global flag, whatever notice data was set.
    TsUtil.Activate(m_goOfflineMode, SGT.Global.UseOfflineMode);
  }
  void SetNotice_Offline()
  {
    TsUtil.Activate(m_textureNotice_Offline.gameObject, true);
  }
  void SetNoticeData_Online()
  {
    // Null data or an empty image name falls back to the placeholder, so SetTexture always
    // receives a usable name.
    if(null == m_cNoticeData || string.IsNullOrEmpty(m_cNoticeData.strImageURL)) 
    {
      SetNotice_Offline();
      return;
    }

    SetTexture(m_cNoticeData);
  }
  void SetTexture(NoticeData _cNoticeData)
  {
    Debug.Assert(null != m_textureNotice_Online);
    // For example, SetData on a hidden item only sets the flag, and the first OnEnable starts the
    // load.
    if (!gameObject.activeInHierarchy)
    {
      m_bDelayedLoadTexture = true;
      return;
    }
    LoadAsyncTexture_Server(_cNoticeData.strImageURL);
  }
  void LoadAsyncTexture_Server(string _strNoticeName)
  {
    //! 공지 이미지는 LocalAssetBundle 로 처리하지 않는다.
    string kBundleName = (string.Format("{0}", _strNoticeName));
    // The image name is used both as the bundle name and as the file name, so "abc" loads "<notice
    // path>/abc.ab" with bundle name "abc".
    string kPath = (string.Format("{0}/{1}.ab", TsPath.GetPathOfNotice(), kBundleName));

    SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(kPath, kBundleName, OnCompleteBanner);
  }
  void OnCompleteBanner(Texture _cTexture)
  {
    // Returns early if the reference is unassigned or its Unity object has been destroyed before
    // the asynchronous callback arrives.
    if(null == m_textureNotice_Online) return;

    m_textureNotice_Online.mainTexture = _cTexture;
    TsUtil.Activate(m_textureNotice_Online.gameObject, true);
    m_bDelayedLoadTexture = false;
  }

  void OnEventClick()
  {
    // The click event fires before the click-log event, and both receive the same stored data.
    if(null != OnClickNoticeEvent) OnClickNoticeEvent(ref m_cNoticeData);

    OnLogNotice_Click();
  }
  void OnLogNotice_View()
  {
    if(null != OnLogNoticeViewEvent) OnLogNoticeViewEvent(ref m_cNoticeData);
  }
  void OnLogNotice_Click()
  {
    if(null != OnLogNoticeClickEvent) OnLogNoticeClickEvent(ref m_cNoticeData);
  }
  void OnEventGoToSelectMode()
  {
    // Asks for OK/Cancel confirmation, and only the OK callback switches the current scene to
    // select mode.
    SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel, eSystemStringType.OutGame_4000078, OnGoToSelectMode );
  }
  void OnGoToSelectMode()
  {
    SGT.Scene.RunCurrentToSelectMode();
  }

  //---------------------------------------------------------------------
  // @UI Action
  //---------------------------------------------------------------------
  public void OnUIEventClick()
  {
    // Public methods are entry points for UI bindings and forward to the private handlers.
    OnEventClick();
  }

  public void OnUIEventGoToSelectMode()
  {
    OnEventGoToSelectMode();
  }
}
