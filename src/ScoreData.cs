using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One play kept in ScoreDataTable until it is uploaded: the song, the difficulty, how the play
/// ended (ePlayType) and, for a clear, its result.
/// </summary>
public class ScoreData
{
	public int				iIndex;
	public int				iMusicIndex;
	public ObscuredInt		iMusicScore;
	public eGrade			eMusicCompleteGrade		= eGrade.None;
	public eComboGrade		eMusicComboGrade		= eComboGrade.None;
	public int				iPlayCount;
	public eDifficulty		eDifficultyType			= eDifficulty.None;
	public ObscuredFloat	fMultiple;
	public ObscuredInt		iGainGP;
	public int				iCompleteAchievementIndex;
	public ePlayType		eGamePlayType			= ePlayType.None;
	public string			strPlayDatetime			= string.Empty;
	public int				iMissionClear;
	public int				iIsCredit;
}
