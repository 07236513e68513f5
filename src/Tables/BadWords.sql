-- BadWords.db (BadWordsTable)
CREATE TABLE "BadWords" (
	s_BadWord TEXT
);
