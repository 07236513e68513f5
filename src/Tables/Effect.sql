-- Effect.db (EffectTable, frames at 30 per second)
CREATE TABLE "Effect" (
	s_EffectType TEXT,
	s_ResourcePath TEXT,
	f_PlayFrame REAL,
	f_DelayFrame REAL,
	b_FollowObject INTEGER,
	b_FollowRotation INTEGER,
	f_PositionOffsetX REAL,
	f_PositionOffsetY REAL,
	f_PositionOffsetZ REAL,
	s_DummyPath TEXT
);
