INSERT INTO EN (i_MusicIndex, s_MusicTitle, s_Artist) VALUES (1, 'Sunrise', 'Example');
