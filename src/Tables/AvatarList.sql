-- AvatarList.db (AvatarListTable)
CREATE TABLE "AvatarList" (
	i_Index INTEGER,
	i_AvatarPurchaseType INTEGER,
	i_Price INTEGER,
	i_Value INTEGER,
	i_DownloadType INTEGER,
	s_ResourceName TEXT,
	i_EventPoint INTEGER
);
