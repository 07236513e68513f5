-- MusicReviewPointData.db (MusicReviewPointDataTable)
CREATE TABLE "MusicReviewPointData" (
	i_MusicIndex INTEGER,
	i_ReviewPoint INTEGER
);
