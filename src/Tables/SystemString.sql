-- SystemString.db (SystemStringTable, i_StringID is the eSystemStringType value, one s_ column per eLanguage)
CREATE TABLE "SystemString" (
	i_StringID INTEGER,
	s_Category TEXT,
	s_EN TEXT,
	s_KO TEXT,
	s_ID TEXT,
	s_JA TEXT,
	s_ZH_CHS TEXT,
	s_ZH_CHT TEXT,
	s_PT TEXT,
	s_ES TEXT,
	s_AR_XA TEXT,
	s_RU TEXT,
	s_DE TEXT
);
