-- Country.db (CountryTable, s_UseCountry and s_Independent are "N" for no)
CREATE TABLE "Country" (
	s_CountryType TEXT,
	s_CountryType_Alpha3 TEXT,
	i_CountryNumeric INTEGER,
	s_UseCountry TEXT,
	s_Independent TEXT,
	s_CountryFullName_CN TEXT,
	s_CountryFullName_EN TEXT,
	s_CountryFullName_KR TEXT,
	s_CountryFullName_ID TEXT,
	i_TotalCount_GoldMedal INTEGER,
	i_TotalCount_SilverMedal INTEGER,
	i_TotalCount_BronzeMedal INTEGER
);
