/*
 * Holds one row of default settings: ad rate and skip count, challenge mission rates, seed and
 * rank limits, texture names, and movie and update URLs. Every field uses CodeStage anti-cheat
 * Obscured types, which keep values obscured in memory and convert implicitly to int, float and
 * string.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class DefaultSettingData
{
	public ObscuredInt			iIndex;
	public ObscuredFloat		fADRate;
	public ObscuredInt			iADSkipCount;
	public ObscuredFloat		fChallengeMissionRate;
	public ObscuredFloat		fChallengeMissionRewardRate;
	public ObscuredInt			iChallengeMissionSeedValue;
	public ObscuredInt			iChallengeMissionUpRankLimit;
	public ObscuredInt			iChallengeMissionDownRankLimit;
	public ObscuredString		strChampionsTourTextureName;
	public ObscuredString		strEventTextureName;
	public ObscuredString		strPrevEventURL;
	public ObscuredString		strTourIntroMovieURL;
	public ObscuredString		strTourBGMovieURL;
	public ObscuredString		strEventmodeBGMovieURL;
	public ObscuredInt			iSubtractGP;
	public ObscuredString		strUpdateURL_Andriod;
	public ObscuredString		strUpdateURL_iOS;
}
