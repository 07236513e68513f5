-- UserInfo.db (UserInfoTable)
CREATE TABLE "UserInfo" (
	i_Index INTEGER,
	i_UserSeq INTEGER,
	s_UserID TEXT,
	s_CountrySymbol_2 TEXT,
	s_UserNickname TEXT,
	s_UserName TEXT,
	i_AvatarIndex INTEGER,
	i_UserGP INTEGER,
	i_UserCP INTEGER,
	i_UserMP INTEGER,
	i_UserCredit INTEGER,
	i_UserExp INTEGER,
	i_UserLevel INTEGER,
	s_JoinType TEXT,
	i_AchievementIndex INTEGER,
	i_GoldMedal INTEGER,
	i_SilverMedal INTEGER,
	i_BronzeMedal INTEGER,
	i_MyLocalRank INTEGER,
	i_MyIndividualRank INTEGER,
	i_TitleIndex INTEGER
);
