-- Sound.db (SoundTable, one table per eSoundType name, s_SoundID an eSoundID name, s_Loop "TRUE" or "FALSE")
CREATE TABLE "SoundMainBGM" (
	s_SoundID TEXT,
	s_ResourcePath TEXT,
	f_DelayTime REAL,
	s_Loop TEXT,
	s_MutePlayMode TEXT,
	s_MuteSimulationModeX1 TEXT,
	s_MuteSimulationModeX2 TEXT,
	s_MuteSimulationModeX4 TEXT
);
CREATE TABLE "SoundSubBGM" (
	s_SoundID TEXT,
	s_ResourcePath TEXT,
	f_DelayTime REAL,
	s_Loop TEXT,
	s_MutePlayMode TEXT,
	s_MuteSimulationModeX1 TEXT,
	s_MuteSimulationModeX2 TEXT,
	s_MuteSimulationModeX4 TEXT
);
CREATE TABLE "SoundEffect" (
	s_SoundID TEXT,
	s_ResourcePath TEXT,
	f_DelayTime REAL,
	s_Loop TEXT,
	s_MutePlayMode TEXT,
	s_MuteSimulationModeX1 TEXT,
	s_MuteSimulationModeX2 TEXT,
	s_MuteSimulationModeX4 TEXT
);
