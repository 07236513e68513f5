/*
 * Shows one owned avatar as a list cell, with its texture, a selected mark and an event-point
 * label. SetInfo stores the data, starts a texture load only when the avatar index differs from
 * the stored one, and then refreshes the selected mark and label. SetAvatar hides the texture and
 * loads it asynchronously from Resources or from a local asset bundle, depending on the download
 * type. OnCompleteAvatar shows the loaded texture, or falls back to avatar 0 from Resources. A
 * click reports this cell's Index through OnMesssage.
 */
using UnityEngine;

public class TsUIITemCollectionAvatar : TsUIItemBase<TsAvatarItemData>
{
    public delegate void OnSelectAvatarDelegate(int _iAvatarIndex);
    public delegate void OnCompleteBuyAvatarDelegate(int _iAvatarIndex);

    public static event OnSelectAvatarDelegate OnSelectAvatarEvent = null;
    public static event OnCompleteBuyAvatarDelegate OnCompleteBuyAvatarEvent = null;

    [SerializeField] GameObject m_goNew = null;
    [SerializeField] UILabel    m_lbEffect = null;
    [SerializeField] GameObject m_goButton_Selected = null;
    [SerializeField] UITexture m_textureAvatar = null;


    TsAvatarItemData m_cTsAvatarItemData = null;

    bool m_bDelayedLoadTexture = false;
    bool m_bLoadingDefaultAvatar = false;

    void OnEnable()
    {
        //----------------------------
        // Avatar
        //----------------------------
        if( m_bDelayedLoadTexture == true )
        {
            // A pending load is retried on re-enable; OnCompleteAvatar clears the flag after a
            // successful load.
            SetAvatar( ref m_cTsAvatarItemData );
        }
    }

    public override void SetInfo(TsAvatarItemData _cTsAvatarItemData)
    {
        if (_cTsAvatarItemData == null)
        {
            return;
        }

        // True on the first call or when the index changes. For example, if stored index 3 is set
        // again with index 3, no reload happens and only SetState runs, so ListUpdate in the tab
        // can rebind every cell after an avatar change without reloading textures.
        bool bIndexDifferent = m_cTsAvatarItemData == null || !(m_cTsAvatarItemData.iIndex == _cTsAvatarItemData.iIndex);

        m_cTsAvatarItemData = _cTsAvatarItemData;

        //----------------------------
        // Avatar
        //----------------------------
        if( bIndexDifferent == true )
        {
            SetAvatar( ref m_cTsAvatarItemData );
        }


        //----------------------------
        // State | Event Point
        //----------------------------
        SetState( m_cTsAvatarItemData );
    }

    void SetAvatar( ref TsAvatarItemData _cTsAvatarItemData )
    {
        Debug.Assert( null != m_textureAvatar );

        // The texture stays hidden until OnCompleteAvatar receives a non-null texture. A download
        // type other than Default or Download starts no load, so the texture stays hidden.
        TsUtil.Activate( m_textureAvatar.gameObject , false );

        switch (_cTsAvatarItemData.downloadType)
        {
            case eDownloadType.Default:
                {
                    LoadAsyncTexture_Resource(_cTsAvatarItemData.iIndex);
                    break;
                }

            case eDownloadType.Download:
                {
                    LoadAsyncTexture_LocalAssetBundle(_cTsAvatarItemData.iIndex);
                    break;
                }
        }
    }

    void SetState( TsAvatarItemData _cTsAvatarItemData )
    {
        // The new marker is hidden on every update.
        m_goNew.SetActive(false);
        m_goButton_Selected.SetActive( _cTsAvatarItemData.bSelectedAvatar );
        // A nonzero point value gives "+ <system string> <points>", and zero clears the label.
        m_lbEffect.text = ( _cTsAvatarItemData.iEventPoint != 0 ) ? string.Format( "+ {0} {1}", TsUtil.GetSystemString( eSystemStringType.ZenvaLor_13000094 ), _cTsAvatarItemData.iEventPoint ) : string.Empty;
    }


    /// 로컬(번들)로부터 Avatar Texture 를 비동기로딩합니다.
    void LoadAsyncTexture_LocalAssetBundle( ref TsAvatarItemData _cTsAvatarItemData )
    {
        string strAssetName = _cTsAvatarItemData.strResourceName;
        string strBundleName = _cTsAvatarItemData.GetAvatarPath();
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar, 0 );
    }

    /// Resource(무조건 디폴트)로부터 Avatar Texture를 비동기로딩합니다.
    void LoadAsyncTexture_Resource(int _iAvatarIndex)
    {
        // The Resources path comes from the avatar index alone.
        string strResourceName = TsPath.GetPathOfAvatarResourceName( _iAvatarIndex );
        SGT.Data.LoadAsync_ForceResources<Texture>(strResourceName, OnCompleteAvatar );
    }

    void LoadAsyncTexture_LocalAssetBundle( int _iAvatarIndex )
    {
        AvatarListTable avatarPathTable = SGT.Table.GetTable<AvatarListTable>();

        if( null == avatarPathTable )
        {
            // If the avatar table is missing, no load is started and the texture stays hidden.
            return;
        }

        // The asset name comes from the table's resource name for the index, and the bundle name
        // is then derived from that asset name.
        string strAssetName = TsPath.GetAssetName( eAssetBundleType.avatar , TsMusicAssetType.None , avatarPathTable.GetAvatarResourceName( _iAvatarIndex ) );
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);
        SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteAvatar, 0);
    }

    // 로컬에서 Avatar Texture 를 가져오고 Null인 경우 Resource 폴더에서 한번 더 가져옵니다.
    void OnCompleteAvatar(Texture _cTexture)
    {
        // The callback can arrive after the texture widget is gone, so it stops here.
        if (null == m_textureAvatar)
        {
            return;
        }

        if (null == _cTexture)
        {
            // Avatar 0 is tried once; if it fails too, no further load is issued.
            m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
            if (m_bLoadingDefaultAvatar)
                LoadAsyncTexture_Resource(0);
            return;
        }

        m_textureAvatar.mainTexture = _cTexture;
        // Resetting here means a later failed load for another avatar gets its own single fallback
        // attempt.
        m_bLoadingDefaultAvatar = false;
        TsUtil.Activate(m_textureAvatar.gameObject, true);
        m_bDelayedLoadTexture = false;

    }

    public void OnUIEventClick()
    {
        // NOTIFY CURRENT SELECTED ITEM
        if (OnMesssage != null)
        {
            // Only the index is sent; the listening tab looks up the avatar data by that index.
            OnMesssage(Index, string.Empty, string.Empty);
        }
    }
}
