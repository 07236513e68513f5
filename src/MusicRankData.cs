/*
 * Plain data holders for one music entry's ranking, pairing a list of ranked entries with the
 * player's own rank; both collections start non-null.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicRank {
	public int			iRank;
	public string		strUserID;
	public string		strNickname;
	public eCountry		eCountryType;
	public int			iScore;
}

public class MyMusicRank {
	public eMusicRankType	musicRankType;

	public int		iRank;
	public int		iScore;
	public int		iLowRank;
}

public class MusicRankData {
	public int							iMusicIndex;
	public MyMusicRank					cMyMusicRank = new MyMusicRank();
	public List<MusicRank>				listMusicRank = new List<MusicRank>();
}
