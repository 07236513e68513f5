-- Notice.db (NoticeTable)
CREATE TABLE "Notice" (
	i_Index INTEGER,
	s_NoticeName TEXT,
	s_LocationURL TEXT,
	s_ImageURL TEXT,
	i_Activate INTEGER
);
