INSERT INTO "Country" VALUES ('US', 'USA', 840, 'Y', 'Y', '美国', 'United States', '미국', 'Amerika Serikat', 0, 0, 0);
INSERT INTO "Country" VALUES ('KR', 'KOR', 410, 'Y', 'Y', '韩国', 'Korea', '대한민국', 'Korea Selatan', 0, 0, 0);
INSERT INTO "Country" VALUES ('JP', 'JPN', 392, 'Y', 'Y', '日本', 'Japan', '일본', 'Jepang', 0, 0, 0);
INSERT INTO "Country" VALUES ('ID', 'IDN', 360, 'Y', 'Y', '印度尼西亚', 'Indonesia', '인도네시아', 'Indonesia', 0, 0, 0);
