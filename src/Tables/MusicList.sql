-- MusicList.db (MusicListTable, one table per MusicListTable.eTab name)
CREATE TABLE "MusicList" (
	i_MusicIndex INTEGER
);
CREATE TABLE "FreeSong" (
	i_MusicIndex INTEGER
);
CREATE TABLE "RecentRelease" (
	i_MusicIndex INTEGER
);
CREATE TABLE "TopChart" (
	i_MusicIndex INTEGER
);
