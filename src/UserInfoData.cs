using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Profile of the local player, the one row of UserInfoTable. Points, ranks and medal counts are
/// held encrypted in memory.
/// </summary>
public class UserInfoData
{
	public int				iIndex;
	public int				iUserSeq;
	public string			strUserID			= string.Empty;
	public string			strUserName			= string.Empty;
	public string			strUserNickname		= string.Empty;
	public eCountry			eCountrySymbol		= eCountry.NONE;
	public eJoinType		joinType			= eJoinType.Guest;
	public ObscuredInt		iAvatarIndex;
	public ObscuredInt		iTitleIndex;
	public ObscuredInt		iAchievementIndex;
	public ObscuredInt		iUserGP;
	public ObscuredInt		iUserCP;
	public ObscuredInt		iUserMP;
	public ObscuredInt		iUserCredit;
	public ObscuredInt		iUserExp;
	public ObscuredInt		iUserLevel;
	public ObscuredInt		iGoldMedal;
	public ObscuredInt		iSilverMedal;
	public ObscuredInt		iBronzeMedal;
	public ObscuredInt		iMyLocalRank;
	public ObscuredInt		iMyIndividualRank;
}
