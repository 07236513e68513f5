/*
 * Shows a single avatar's picture in a popup. SetPopup hides the popup, stores the avatar data and
 * callbacks, and shows it again, but only when the data is non-null. Each time the object is
 * enabled, the avatar texture is loaded asynchronously, either from built-in resources or from a
 * local asset bundle depending on the avatar's download type. The picture widget stays hidden
 * until the load callback assigns a texture. A failed load falls back once to avatar 0 from
 * resources.
 */
using UnityEngine;
using Crosstales.BWF;

public class TsUIOutGamePopupManager_ChangeAvatar : TsUIOutGamePopupManager_Base
{
    public UILabel          m_labelTitle = null;
    public UILabel          m_labelDescription = null;
    public UITexture        m_textureAvatar = null;

    /// <summary>
    /// Set only by SetPopup and read by SetAvatar on every enable, which reads its downloadType
    /// without a null check, so it must be non-null whenever the object is enabled.
    /// </summary>
    TsAvatarItemData        m_cAvatarItemData = null;

    bool m_bDelayedLoadTexture = false;
    /// <summary>
    /// Toggle for the single fallback attempt in OnCompleteAvatar; true only while the avatar 0
    /// request is outstanding.
    /// </summary>
    bool m_bLoadingDefaultAvatar = false;

    #region [ Base Function ]
    
    void OnEnable()
    {
        Initialize();
    }

    void OnDisable()
    {
    }

    void Initialize()
    {
        SetAvatar( ref m_cAvatarItemData );
    }

    public override void SetPopup(ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        ActivateMine(false);

		m_cAvatarItemData = _cAvatarItemData;

		// With null data the popup stays hidden and the previous callbacks are kept.
		if( null == (m_cAvatarItemData) )
		{
			return;
		}

        this.m_onOK = _onOK;
        this.m_onCancel = _onCancel;
        this.m_onExtend_1 = _onExtend_1;
        
        ActivateMine(true);
    }

    void SetTitle(string _strTitle)
    {
        if (null == (m_labelTitle))
        {
            return;
        }

        m_labelTitle.text = string.Format("{0}", _strTitle);        
    }

    void SetDescription(string _strDescription)
    {
        Debug.Assert(null != (m_labelDescription));

        m_labelDescription.text = string.Format("{0}", _strDescription);
    }

    void SetAvatar(ref TsAvatarItemData _cTsAvatarItemData)
    {
        // 초기화
        Debug.Assert(null != (m_textureAvatar));
        // The widget is hidden first so the previous avatar's texture does not show while the new
        // one loads.
        TsUtil.Activate(m_textureAvatar.gameObject, false);

        // Download types other than these two start no load, so the picture stays hidden.
        switch (_cTsAvatarItemData.downloadType)
        {
            case eDownloadType.Default:

                LoadAsyncTexture_Resource(_cTsAvatarItemData.iIndex);

                break;

            case eDownloadType.Download:

                LoadAsyncTexture_LocalAssetBundle(_cTsAvatarItemData.iIndex);

                break;        
        }
    }
    
    void LoadAsyncTexture_Resource(int _iAvatarIndex)
    {
        string strAssetName = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

        SGT.Data.LoadAsync_ForceResources<Texture>(strAssetName
                                                    , new System.Action<Texture>(OnCompleteAvatar) );
    }

    void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
    {
        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == (avatarListTable))
        {
            return;
        }

        // The asset name comes from the avatar table's resource name for this index, and the
        // bundle name is then derived from that asset name; with no avatar table, no load is
        // started.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, avatarListTable.GetAvatarResourceName(_iAvatarIndex));

        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);

        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>( strBundleName
                                                    , strAssetName
                                                    , new System.Action<Texture>(OnCompleteAvatar)
                                                    , 0);
    }

    void OnCompleteAvatar(Texture _cTexture)
    {
        if (null == (m_textureAvatar))
        {
            return;
        }

        if (null == (_cTexture))
        {
            // Avatar 0 is tried once; if it fails too, no further load is issued.
            m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
            // Trace: the flag starts false and the load for avatar 5 returns null, so the flag
            // becomes true and avatar 0 is requested; if that also returns null the flag flips
            // back to false and no request follows.
            if (m_bLoadingDefaultAvatar)
                LoadAsyncTexture_Resource( 0 );
            return;
        }

        m_textureAvatar.mainTexture = _cTexture;
        // Reset on success so that a later failed load again gets its one fallback attempt.
        m_bLoadingDefaultAvatar = false;
        TsUtil.Activate(m_textureAvatar.gameObject, true);
        m_bDelayedLoadTexture = false;
    }
    #endregion
}
