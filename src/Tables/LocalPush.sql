-- LocalPush.db (LocalPushTable)
CREATE TABLE "LocalPush" (
	i_LocalPushID INTEGER,
	s_LocalPushRegisterType TEXT,
	i_TimeForSeconds INTEGER,
	s_JsonMessage_KO TEXT,
	s_JsonMessage_EN TEXT,
	s_JsonMessage_JA TEXT,
	i_Active INTEGER
);
