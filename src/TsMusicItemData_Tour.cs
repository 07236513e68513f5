/// <summary>
/// Extends a music item with tour data: medal counts, a start and end time, whether the store is
/// required, and, per difficulty (Basic, Pro, Legend, Extra), medal type, score and open flag;
/// GetTotalScore adds the four scores.
/// </summary>
public class TsMusicItemData_Tour : TsMusicItemData
{
    /// <summary>
    /// item 표시용
    /// </summary>
    public TsMusicItemData_Tour(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, ref MusicReviewPoint _cMusicReviewPoint, int _iDownloadTicks, bool requireStore)
        : base(ref _cMusicData, ref _cMusicInfoData, ref _cMusicReviewPoint, _iDownloadTicks)
    {
        this.m_requireStore = requireStore;
    }

    /// <summary>
    /// TsUIItemTourMainController.SetTexture compares this with a loaded texture path to find the
    /// track's row.
    /// </summary>
    public string LoadPath { get; set; }

    public int m_medalPepectPlus;
    public int m_medalAllCombo;
    public int m_medalGold;
    public int m_medalSliver;
    public int m_medalBronze;

    public long m_startTime = 0;
    public long m_endTime = 0;

    /// <summary>
    /// 구매 여부 / false면 프리뷰모드-구매진입, true면 인게임모드-진입시작
    /// </summary>
    public bool m_requireStore = false;

    #region Extra Data
    public short m_medalTypeExtra = 0;
    public long m_scoreExtra = 0;
    public bool m_openExtra = false;
    #endregion

    #region legend Data
    public short m_medalTypeLegend = 0;
    public long m_scoreLegend = 0;
    public bool m_openLegend = false;
    #endregion

    #region Pro Data
    public short m_medalTypePro = 0;
    public long m_scorePro = 0;
    public bool m_openPro = false;
    #endregion

    #region Basic Data
    public short m_medalTypeBasic = 0;
    public long m_scoreBasic = 0;
    public bool m_openBasic = false;
    #endregion

    /// <summary>
    /// A null record leaves the Extra values as they were.
    /// </summary>
    public void SetDifficultyExtra(tour.trackMyScore myRank, bool open)
    {
        if (null != myRank)
        {
            m_medalTypeExtra = myRank.Medal;
            m_scoreExtra = myRank.Score;
            m_openExtra = open;
        }
    }

    public void SetDifficultyLegend(tour.trackMyScore myRank, bool open)
    {
        m_medalTypeLegend = myRank.Medal;
        m_scoreLegend = myRank.Score;
        m_openLegend = open;
    }

    public void SetDifficultyPro(tour.trackMyScore myRank, bool open)
    {
        m_medalTypePro = myRank.Medal;
        m_scorePro = myRank.Score;
        m_openPro = open;
    }

    public void SetDifficultyBasic(tour.trackMyScore myRank, bool open)
    {
        m_medalTypeBasic = myRank.Medal;
        m_scoreBasic = myRank.Score;
        m_openBasic = open;
    }

    /// <summary>
    /// Example: Basic 1000, Pro 2000, Legend 0 and Extra 500 give 3500; a difficulty never set
    /// counts as 0.
    /// </summary>
    public long GetTotalScore()
    {
        return this.m_scoreBasic + this.m_scorePro + this.m_scoreLegend + this.m_scoreExtra;
    }
}
