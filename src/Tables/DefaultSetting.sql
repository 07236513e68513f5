-- DefaultSetting.db (DefaultSettingTable)
CREATE TABLE "DefaultSetting" (
	i_Index INTEGER,
	f_ADRate REAL,
	i_ADSkipCount INTEGER,
	f_ChallengeMissionRate REAL,
	f_ChallengeMissionRewardRate REAL,
	i_ChallengeMissionSeedValue INTEGER,
	i_ChallengeMissionUpRankLimit INTEGER,
	i_ChallengeMissionDownRankLimit INTEGER,
	s_ChampionsTourTextureName TEXT,
	s_EventTextureName TEXT,
	s_PrevEventURL TEXT,
	s_TourIntroMovieURL TEXT,
	s_TourBGMovieURL TEXT,
	s_EventmodeBGMovieURL TEXT,
	i_SubtractGP INTEGER,
	s_UpdateURL_Andriod TEXT,
	s_UpdateURL_iOS TEXT
);
