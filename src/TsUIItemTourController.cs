/*
 * Drives one tour row in a list: it fills labels, medals and album art from a
 * TsMusicItemData_Tour, and turns the row's state buttons on or off from a tour open state.
 * UpdateTick passes server time and the tour window bounds to TourState.GetState and then to
 * SetTourState, so calling it repeatedly keeps the buttons in step with the clock. In the OPEN
 * state the store requirement looked up for m_index picks the open, download or update button, so
 * SetItemInfo must run before the state is set. Clicks go out through DelegateMessage with the row
 * index and the clicked object's name.
 */
using UnityEngine;
using System;
using tour;
using System.Collections.Generic;

public class TsUIItemTourController : MonoBehaviour
{
    public enum eStateMusic
    {
        NONE = 0,
        DOWNLOAD,
        PURCHASELINK,
    }

    [SerializeField] UITexture m_txtureAlbum;
    [SerializeField] UISprite m_spStateDownload;
    [SerializeField] UISprite m_spStatePurchaseLink;
    [SerializeField] UILabel m_lbAvgDifficulty;
    [SerializeField] UILabel m_lbTourDay;
    [SerializeField] UILabel m_lbMusicName;
    [SerializeField] UILabel m_lbSongWriter;
    [SerializeField] UILabel m_lbPoints;
    [SerializeField] UIMedalController m_medalContoller;

    [SerializeField] GameObject m_goBtnLocked;
    [SerializeField] GameObject m_goBtnClosed;
    [SerializeField] GameObject m_goBtnReady;
    [SerializeField] GameObject m_goBtnOpen;
    [SerializeField] GameObject m_goBtnDownload;
    [SerializeField] GameObject m_goBtnUpdate;

    [SerializeField] TsUIItemTourRankingController[] m_dailyRank;

    /// <summary>
    /// Stays -1 until SetItemInfo runs. It is the key passed to TourUtils.IsRequireStore and to
    /// DelegateMessage.
    /// </summary>
    private int m_index = -1;

    public Action<int, string> DelegateMessage { get; set; }

    public int Index { get { return m_index; }}

    public void SetItemInfo(int index)
    {
        m_index = index;
    }

    public void SetMusicInfo(TsMusicItemData_Tour musicInfo)
    {
        if (m_lbMusicName != null)
        {
            m_lbMusicName.text = musicInfo.m_strTitle;
        }

        if (m_lbSongWriter != null)
        {
            m_lbSongWriter.text = musicInfo.m_strMusician;
        }

        if (m_lbAvgDifficulty != null)
        {
            m_lbAvgDifficulty.text = musicInfo.m_iAvgDifficulty.ToString();
        }

        // SetMedal also overwrites m_lbPoints with the total score.
        SetMedal(musicInfo);
    }

    public void SetMyRankInfo(trackMyRank rankData)
    {
        if (rankData != null)
        {
            // "N0" formats the score with group separators and no decimals under the current
            // culture, e.g. 1234567 becomes "1,234,567".
            m_lbPoints.text = rankData.Score.ToString("N0");
        }
    }

    public void SetMedal(TsMusicItemData_Tour musicInfo)
    {
        // Medal slots 0 to 3 map to basic, pro, legend and extra, in that order.
        m_medalContoller.SetInfo(0, (UIMedalController.MedalType)musicInfo.m_medalTypeBasic, (int)musicInfo.m_scoreBasic);
        m_medalContoller.SetInfo(1, (UIMedalController.MedalType)musicInfo.m_medalTypePro, (int)musicInfo.m_scorePro);
        m_medalContoller.SetInfo(2, (UIMedalController.MedalType)musicInfo.m_medalTypeLegend, (int)musicInfo.m_scoreLegend);
        m_medalContoller.SetInfo(3, (UIMedalController.MedalType)musicInfo.m_medalTypeExtra, (int)musicInfo.m_scoreExtra);

        // The third argument is 1 when that difficulty is open and 0.2 when it is not. The basic,
        // pro and legend slots are always shown.
        m_medalContoller.Show(0, true, musicInfo.m_openBasic ? 1f : 0.2f, musicInfo.m_openBasic);
        m_medalContoller.Show(1, true, musicInfo.m_openPro ? 1f : 0.2f, musicInfo.m_openPro);
        m_medalContoller.Show(2, true, musicInfo.m_openLegend ? 1f : 0.2f, musicInfo.m_openLegend);
        // Only the extra slot's visibility depends on the data (bIsExtra).
        m_medalContoller.Show(3, musicInfo.bIsExtra, musicInfo.m_openExtra ? 1f : 0.2f, musicInfo.m_openExtra);

        // This overwrites whatever SetMyRankInfo wrote, so the later of the two calls decides the
        // shown points.
        m_lbPoints.text = musicInfo.GetTotalScore().ToString("N0"); ;
    }

    public void SetMedals(List<Int16> medals)
    {
        // Each entry becomes a slot with MedalType.None and that value as its score. The list
        // length decides how many slots are written.
        for(int idx = 0; idx < medals.Count; ++idx)
        {
            m_medalContoller.SetInfo(idx, UIMedalController.MedalType.None, medals[idx]);
        }
    }

    public void SetTexture(Texture texture)
    {
        m_txtureAlbum.mainTexture = texture;
    }

    public void SetTourState(TourState.eStateOpen openState)
    {
        // At most one of these three turns on. For OPEN or NONE all three are off.
        m_goBtnLocked.SetActive(openState == TourState.eStateOpen.LOCKED);
        m_goBtnClosed.SetActive(openState == TourState.eStateOpen.CLOSED);
        m_goBtnReady.SetActive(openState == TourState.eStateOpen.READY);

        if(openState == TourState.eStateOpen.OPEN)
        {
            bool hasDownload = false;
            bool hasUpdate = false;
            // RegAdAndDownload and Download both count as needing the download button.
            TourUtils.eStoreRequreType musicDownloadType = TourUtils.IsRequireStore(m_index);
            if(musicDownloadType == TourUtils.eStoreRequreType.RegAdAndDownload ||
                musicDownloadType == TourUtils.eStoreRequreType.Download)
            {
                hasDownload = true;
            }

            if(musicDownloadType == TourUtils.eStoreRequreType.Update)
            {
                hasUpdate = true;
            }
            // The three action buttons are mutually exclusive. Update shows only the update
            // button, either download type shows only the download button, and any other
            // requirement shows the open button.
            m_goBtnOpen.SetActive(!hasDownload && !hasUpdate);
            m_goBtnDownload.SetActive(hasDownload);
            m_goBtnUpdate.SetActive(hasUpdate);
        }
        else
        {
            // Outside OPEN every action button is hidden, whatever the store requirement.
            m_goBtnOpen.SetActive(false);
            m_goBtnDownload.SetActive(false);
            m_goBtnUpdate.SetActive(false);
        }
    }

    public void SetTourState(eStateMusic musicState)
    {
        // NONE hides both status sprites.
        m_spStateDownload.gameObject.SetActive(musicState == eStateMusic.DOWNLOAD);
        m_spStatePurchaseLink.gameObject.SetActive(musicState == eStateMusic.PURCHASELINK);
    }

    public void UpdateTick(long svrTime, long prvTourEndTime, long tourStartTime, long tourExpireTime)
    {
        // Uses TourState.GetState, not the GetState method of this class.
        SetTourState(TourState.GetState(svrTime, prvTourEndTime, tourStartTime, tourExpireTime));
    }

    /// <summary>
    /// Worked example with prvTourEndTime 100, tourStartTime 200 and tourExpireTime 300: svrTime 50
    /// gives LOCKED, 100 gives LOCKED, 150 gives READY, 250 gives OPEN, 300 gives OPEN (the expiry
    /// bound is inclusive), and 301 gives CLOSED.
    /// </summary>
    public TourState.eStateOpen GetState(long svrTime, long prvTourEndTime, long tourStartTime, long tourExpireTime)
    {
        if(svrTime < tourStartTime)
        {
            return svrTime > prvTourEndTime ? TourState.eStateOpen.READY : TourState.eStateOpen.LOCKED;
        }
        else if (svrTime > tourExpireTime)
        {
            return TourState.eStateOpen.CLOSED;
        }
        else if (svrTime >= tourStartTime)
        {
            return TourState.eStateOpen.OPEN;
        }
        return TourState.eStateOpen.NONE;
    }

    private void SetButton()
    {

    }

    public void SetDailyRank(trackRank dailyRank)
    {
    }

    private void SetDailyRankItem(int rank, eCountry country, string nickName, long medalPoint, List<Int16> medals)
    {
        // Ranks 1 to 3 map to m_dailyRank slots 0 to 2. Any other rank is ignored.
        if(rank >= 1 && rank <= 3)
        {
            m_dailyRank[rank-1].SetInfo(rank, country, nickName, true, (int)medalPoint);
            m_dailyRank[rank - 1].SetMedals(medals);
        }
    }

    private void ClearDaityRank(int rank)
    {
        if (rank >= 1 && rank <= 3)
        {
            // Resets the slot to "-" placeholders and country NONE, keeps the rank mark, and
            // clears its medals.
            m_dailyRank[rank - 1].SetInfo("-", eCountry.NONE, "-", 0);
            m_dailyRank[rank - 1].SetMark(rank);
            m_dailyRank[rank - 1].MedalClear();
        }
    }

    public void OnMessageClick(GameObject obj)
    {
        if (DelegateMessage != null)
        {
            // The clicked GameObject's name tells the listener which button of the row was
            // pressed.
            DelegateMessage(m_index, obj.name);
        }
    }
}
