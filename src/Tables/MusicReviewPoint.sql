-- MusicReviewPoint.db (MusicReviewPointTable)
CREATE TABLE "MusicReviewPoint" (
	i_MusicIndex INTEGER,
	i_ReviewPoint_1 INTEGER,
	i_ReviewPoint_2 INTEGER,
	i_ReviewPoint_3 INTEGER,
	i_ReviewPoint_4 INTEGER
);
