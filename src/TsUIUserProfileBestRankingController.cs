using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// TsUIUserProfileBestRankingController
/// 
/// Popup에서 최고 기록을 보여주는 녀석
/// </summary>
public class TsUIUserProfileBestRankingController : MonoBehaviour
{
    // 멤버 변수 ( Inspector에서 설정 )
    // ------------------------------------------------------------------------------------
    public UILabel m_labelMusicTitle;

    public UITexture m_textureAlbum;

    public UILabel m_labelSinglePlay_BestScore;
    public UILabel m_labelSinglePlay_PlayCount;

    public UILabel m_labelMultiPlay_BestScore;
    public UILabel m_labelMultiPlay_PlayCount;
    public UILabel m_labelMultiPlay_MediateCount;

    // 멤버 변수
    // ------------------------------------------------------------------------------------
    protected user.getProfileMusicRetDataInfo m_cProfileMusicRetDataInfo = null;
    protected MusicData m_cMusicData = null;
    protected MusicInfoData m_cMusicInfoData = null;

    private Coroutine m_coLoadTexture = null;

    // 기본 메서드
    // ------------------------------------------------------------------------------------
    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    // 멤버 메서드
    // ------------------------------------------------------------------------------------
    /// <summary>
    /// 초기화
    /// </summary>
    public void InitInfomation()
    {
        // Each slot starts out blank: empty title, no album and zero counts. This is also what is
        // shown when no record exists for the slot.
        SetMusicTitle(null);

        InitAlbum();

        SetSinglePlay_BestScore(0);
        SetSinglePlay_PlayCount(0);

        SetMultiPlay_BestScore(0);
        SetMultiPlay_PlayCount(0);
        SetMultiPlay_MediateCount(0);
    }

    /// <summary>
    /// 정보 갱신
    /// </summary>
    /// <param name="_cProfileMusicRetDataInfo"></param>
    public void SetInfomation(user.getProfileMusicRetDataInfo _cProfileMusicRetDataInfo)
    {
        // The slot is cleared first so no earlier song's title, art or counts survive if the new
        // lookups fail.
        InitInfomation();

        m_cProfileMusicRetDataInfo = _cProfileMusicRetDataInfo;
        if (null == m_cProfileMusicRetDataInfo)
            return;

        // 먼저 Music 테이블에서 곡 정보를 가져 오고
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        if (null != cMusicTable)
        {
            // The Music table gives the album and load type; the MusicInfo table gives the title
            // in the current language. Either lookup may be null, and that part then stays blank.
            m_cMusicData = cMusicTable.GetMusicData(m_cProfileMusicRetDataInfo.Music_idx);
        }

        // 그것을 가지고 Music Info 테이블에서 번역된 곡 정보를 가져 온다.
        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        if (null != cMusicInfoTable)
        {
            m_cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, m_cProfileMusicRetDataInfo.Music_idx);
        }

        Initialize();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Initialize()
    {
        SetMusicTitle(m_cMusicInfoData);
        SetAlbum(m_cMusicData);

        if (null == m_cProfileMusicRetDataInfo)
            return;

        SetSinglePlay_BestScore(m_cProfileMusicRetDataInfo.Single_score);
        SetSinglePlay_PlayCount(m_cProfileMusicRetDataInfo.Single_cnt);

        SetMultiPlay_BestScore(m_cProfileMusicRetDataInfo.Multi_score);
        SetMultiPlay_PlayCount(m_cProfileMusicRetDataInfo.Multi_cnt);
        SetMultiPlay_MediateCount(m_cProfileMusicRetDataInfo.Master_cnt);
    }

    /// <summary>
    /// 곡 타이틀 세팅
    /// </summary>
    /// <param name="_cMusicInfoData"></param>
    private void SetMusicTitle(MusicInfoData _cMusicInfoData)
    {
        Debug.Assert(null != m_labelMusicTitle);

        string strMusicTitle = string.Empty;
        if (null != _cMusicInfoData)
        {
            strMusicTitle = _cMusicInfoData.strMusicTitle;
        }

        m_labelMusicTitle.text = string.Format("{0}", strMusicTitle);
    }

    private void InitAlbum()
    {
        Debug.Assert(null != m_textureAlbum);

        if (null != m_coLoadTexture)
        {
            // A running load is stopped so it cannot set the album when it finishes.
            if (TsMonoSingleton<TsDataManagerSGT>.Exists)
                SGT.Data.StopCoroutine(m_coLoadTexture);
            m_coLoadTexture = null;
        }

        // 기본값으로 세팅
        m_textureAlbum.mainTexture = null;
    }

    /// <summary>
    /// 앨범 세팅
    /// </summary>
    /// <param name="_cMusicData"></param>
    private void SetAlbum(MusicData _cMusicData)
    {
        Debug.Assert(null != m_textureAlbum);

        // Without music data the album stays empty.
        if (null == _cMusicData)
        {
            return;
        }

        // RunTime에 PlayType이 변경될 경우 기존에 로드 중이던 녀석은 중지한다.
        if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
        {
            SGT.Data.StopCoroutine(m_coLoadTexture);
        }

        // 항상 로컬에 가지고 있는 수록곡은 StreamingAssetsAssetBundle에서 가지고 온다
        if (_cMusicData.musicLoadType == TsUtil.MusicLoadType.Local)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle();
            return;
        }

        // 서버 or 로컬 리소스 보관 방법에 따라 로드 방법을 달리한다.
        switch (SGT.Global.ResourceLoadType)
        {
            case eResourceLoadType.Local_Resource:
                LoadAsyncTexture_StreamingAssetsAssetBundle();
                break;
            case eResourceLoadType.Local_AssetBundle:
            case eResourceLoadType.Server_AssetBundle:
                // Online, a downloaded song uses its local bundle, and a song not on the device is
                // fetched from the server. Offline always tries the local bundle.
                if (false == SGT.Global.UseOfflineMode) // 오프라인 모드가 아니다.
                {
                    if (SGT.File.ExistsMusicAllType(ref _cMusicData, false))
                    {
                        LoadAsyncTexture_LocalAssetBundle();
                    }
                    else
                    {
                        // The server load is tracked through m_coLoadTexture, so the stop check
                        // above can cancel it.
                        m_coLoadTexture = SGT.Data.StartCoroutine( LoadAsyncTexture_Server(_cMusicData) );
                    }
                }
                else // 오프라인 모드이다
                {
                    LoadAsyncTexture_LocalAssetBundle();
                }
                break;
        }
    }

    /// <summary>
    /// 앨범 - Server 에셋번들 로드
    /// </summary>
    private IEnumerator LoadAsyncTexture_Server(MusicData _cMusicData)
    {
        yield return SGT.Data.StartCoroutine( TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server() );

        // Example: with a prefix P and a CDN path "abc", the asset is "Pabc" and the bundle is
        // "<music path>/abc/Pabc".
        string strAssetName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.WideImage), _cMusicData.strCDNPath);
        string strBundleName = string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), _cMusicData.strCDNPath, strAssetName);

        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, _cTexture =>
        {
            // Only the song this slot still shows may set its album.
            if (m_cMusicData == _cMusicData)
                OnCompleteAlbum(_cTexture);
        });
    }

    /// <summary>
    /// 앨범 - StreamingAssetsAssetBundle 로드
    /// </summary>
    private void LoadAsyncTexture_StreamingAssetsAssetBundle()
    {
        // This reads the m_cMusicData field instead of a parameter, so SetInfomation must have set
        // it first.
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicData.strCDNPath);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicData.strCDNPath);

        m_coLoadTexture = SGT.Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine<Texture>(strBundleName, strAssetName, OnCompleteAlbum);
    }

    /// <summary>
    /// 앨범 - Local 에셋번들 로드
    /// </summary>
    private void LoadAsyncTexture_LocalAssetBundle()
    {
        string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicData.strCDNPath);
        string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicData.strCDNPath);

        m_coLoadTexture = SGT.Data.LoadAsync_ForceLocalAssetBundleCoroutine<Texture>(strBundleName, strAssetName, OnCompleteAlbum);
    }

    /// <summary>
    /// 앨범 로드 완료
    /// </summary>
    /// <param name="_cTexture"></param>
    private void OnCompleteAlbum(Texture _cTexture)
    {
        // The load handle is cleared on completion so a later SetAlbum does not try to stop a
        // coroutine that has finished.
        if (null != m_coLoadTexture)
        {
            m_coLoadTexture = null;
        }

        if (null == m_textureAlbum)
            return;

        // A null texture from a failed load just leaves the album empty; no fallback is used.
        m_textureAlbum.mainTexture = _cTexture;
    }

    /// <summary>
    /// 싱글 플레이 - 최고 점수 세팅
    /// </summary>
    private void SetSinglePlay_BestScore(long _lBestScore)
    {
        Debug.Assert(null != m_labelSinglePlay_BestScore);

        m_labelSinglePlay_BestScore.text = string.Format("{0}", _lBestScore);
    }

    /// <summary>
    /// 싱글 플레이 - 플레이 횟수 세팅
    /// </summary>
    private void SetSinglePlay_PlayCount(long _lPlayCount)
    {
        Debug.Assert(null != m_labelSinglePlay_PlayCount);

        m_labelSinglePlay_PlayCount.text = string.Format("{0}", _lPlayCount);
    }

    /// <summary>
    /// 멀티 플레이 - 최고 점수 세팅
    /// </summary>
    private void SetMultiPlay_BestScore(long _lBestScore)
    {
        Debug.Assert(null != m_labelMultiPlay_BestScore);

        m_labelMultiPlay_BestScore.text = string.Format("{0}", _lBestScore);
    }

    /// <summary>
    /// 멀티 플레이 - 플레이 횟수 세팅
    /// </summary>
    private void SetMultiPlay_PlayCount(long _lPlayCount)
    {
        Debug.Assert(null != m_labelMultiPlay_PlayCount);

        m_labelMultiPlay_PlayCount.text = string.Format("{0}", _lPlayCount);
    }

    /// <summary>
    /// 멀티 플레이 - 마스터 횟수 세팅
    /// </summary>
    private void SetMultiPlay_MediateCount(long _lPlayCount)
    {
        Debug.Assert(null != m_labelMultiPlay_MediateCount);

        m_labelMultiPlay_MediateCount.text = string.Format("{0}", _lPlayCount);
    }
}
