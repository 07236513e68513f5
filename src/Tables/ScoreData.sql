-- ScoreData.db (ScoreDataTable)
CREATE TABLE "ScoreData" (
	i_Index INTEGER,
	i_MusicIndex INTEGER,
	i_MusicScore INTEGER,
	i_MusicCompleteGrade INTEGER,
	i_MusicComboGrade INTEGER,
	i_PlayCount INTEGER,
	i_Difficulty INTEGER,
	f_Multiple REAL,
	i_GainGP INTEGER,
	i_CompleteAchievementIndex INTEGER,
	i_GamePlayType INTEGER,
	s_PlayDatetime TEXT,
	i_MissionClear INTEGER,
	i_IsCredit INTEGER
);
