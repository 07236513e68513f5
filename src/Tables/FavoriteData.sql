-- FavoriteData.db (FavoriteDataTable)
CREATE TABLE "FavoriteData" (
	i_MusicIndex INTEGER,
	i_Favorite INTEGER
);
