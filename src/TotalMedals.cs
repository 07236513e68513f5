/*
 * Holds running counts of medals earned across all songs, grouped by medal type.
 */
#region using


#endregion

/// <summary>
/// メダル獲得数.
/// </summary>
public class TotalMedals
{
    public int iTotal_AllMedals;
    public int iTotal_AllPerfectPlus;
    public int iTotal_AllCombo;
    public int iTotal_Gold;
    public int iTotal_Silver;
    public int iTotal_Bronze;
}
