-- Album.db (AlbumTable)
CREATE TABLE "Album" (
	i_AlbumIndex INTEGER,
	s_Country TEXT,
	s_DateIssue TEXT,
	s_CDNPath TEXT,
	s_CDNAlbumImagePath TEXT
);
