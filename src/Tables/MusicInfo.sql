-- MusicInfo.db (MusicInfoTable, one table per eLanguage name (EN, KO, ID, JA, ZH_CHS, ZH_CHT, PT, ES, AR_XA, RU, DE), all with the columns of EN, EN is the fallback)
CREATE TABLE "EN" (
	i_MusicIndex INTEGER,
	s_MusicTitle TEXT,
	s_Artist TEXT,
	s_SongWriter TEXT,
	s_Lyricist TEXT,
	s_MusicDescription TEXT
);
