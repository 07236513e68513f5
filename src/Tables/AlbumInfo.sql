-- AlbumInfo.db (AlbumInfoTable, one table per eLanguage name (EN, KO, ID, JA, ZH_CHS, ZH_CHT, PT, ES, AR_XA, RU, DE), all with the columns of EN, EN is the fallback)
CREATE TABLE "EN" (
	i_AlbumIndex INTEGER,
	s_AlbumTitle TEXT,
	s_Company TEXT,
	s_AlbumArtist TEXT
);
