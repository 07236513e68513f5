/*
 * Shows the player's own entry in the masters ranking, filled from a server reply rather than from
 * a list item. Either SetInfo overload converts its reply into the reused
 * TsRankingItemData_Masters field and then chooses a layout by rank: a rank of -1 draws the empty
 * layout with all three counts forced to 0, and any other rank draws the stored counts. A missing
 * country code falls back to the global country, and a missing name falls back to the player's own
 * nickname or ID. There is no avatar or selection marker here, and numbers are shown without digit
 * grouping.
 */
using UnityEngine;

public class TsUIRankingItemController_Masters_Mine : MonoBehaviour
{
	public UILabel m_labelRank;
	public UISprite m_spriteCountryFlag;
	public UILabel m_labelCountryName;
	public UILabel m_labelNicknameOrID;
	public UILabel m_labelCount_AllPerfectPlus;
	public UILabel m_labelCount_AllCombo;
	public UILabel m_labelMedalScore;
	
	
	
	/// <summary>
	/// One instance is created up front and refilled by each SetInfo call rather than replaced.
	/// </summary>
	private TsRankingItemData_Masters m_cRankingItemData_Masters = new TsRankingItemData_Masters();
	
	
	#region popular
	//--------------------------------------------------
	private void Start()
	{
	}
	
	//--------------------------------------------------
	private void OnEnable()
	{
	}
	
	//--------------------------------------------------
	private void OnDisable()
	{
		this.StopAllCoroutines();
	}
	#endregion //popular
	
	
	//-----------------------------------------------
	private void Initialize()
	{
	}
	
	//-----------------------------------------------
	public void SetInfo(rank.getMastersRankRet _cgetMastersRankRet_Mine)
	{
		if(null == _cgetMastersRankRet_Mine) return;
		
		// The item is recreated only if the field has been set to null.
		if(null == m_cRankingItemData_Masters)
		{
			m_cRankingItemData_Masters = new TsRankingItemData_Masters();
		}
		
		m_cRankingItemData_Masters.SetInfoMyRank_Masters(_cgetMastersRankRet_Mine);
		
		// A rank of -1 selects the empty layout; the -1 still goes through SetRank, but the counts
		// show 0.
		if(-1 == m_cRankingItemData_Masters.m_iRank)
		{
			SetEmptyRankingInfomation(m_cRankingItemData_Masters);
		}
		else
		{
			SetRankingInfomation(m_cRankingItemData_Masters);
		}
	}

	//-----------------------------------------------
	public void SetInfo(rank.getTotalCountryRankRet _cgetTotalCountryRankRet)
	{
		if(null == _cgetTotalCountryRankRet) return;
		
		if(null == m_cRankingItemData_Masters)
		{
			m_cRankingItemData_Masters = new TsRankingItemData_Masters();
		}
		
		// This overload fills the item through SetInfoMyRank, whereas the masters reply uses
		// SetInfoMyRank_Masters.
		m_cRankingItemData_Masters.SetInfoMyRank(_cgetTotalCountryRankRet);
		
		if(-1 == m_cRankingItemData_Masters.m_iRank)
		{
			SetEmptyRankingInfomation(m_cRankingItemData_Masters);
		}
		else
		{
			SetRankingInfomation(m_cRankingItemData_Masters);
		}
	}
	
	//-----------------------------------------------
	private void SetEmptyRankingInfomation(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		// This matches SetRankingInfomation except that All-PerfectPlus, All-Combo and medal score
		// are written as literal zeros, whatever the item holds.
		if(null == _cRankingItemData_Masters) return;
		
		//rank
		SetRank(_cRankingItemData_Masters.m_iRank);
		
		//countryflag
		SetCountryFlag(_cRankingItemData_Masters.m_strCountryFlag);
		
		//countryname
		SetCountryName(_cRankingItemData_Masters.m_strCountryName);
		
		//id or name
		SetNicknameOrID(_cRankingItemData_Masters);
		
		//allperfect+
		SetCount_AllPerfectPlus(0);

		//allcombo
		SetCount_AllCombo(0);
		
		//medalscore
		SetMedalScore(0);
	}
	
	//--------------------------------------------------
	private void SetRankingInfomation(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		if(null == _cRankingItemData_Masters) return;
		
		//rank
		SetRank(_cRankingItemData_Masters.m_iRank);
		
		//countryflag
		SetCountryFlag(_cRankingItemData_Masters.m_strCountryFlag);
		
		//countryname
		SetCountryName(_cRankingItemData_Masters.m_strCountryName);
		
		//id or name
		SetNicknameOrID(_cRankingItemData_Masters);
		
		//allperfect+
		SetCount_AllPerfectPlus(_cRankingItemData_Masters.m_iCount_AllPerfectPlus);

		//allcombo
		SetCount_AllCombo(_cRankingItemData_Masters.m_iCount_AllCombo);
		
		//medalscore
		SetMedalScore(_cRankingItemData_Masters.m_iMedalScore);
	}

	//--------------------------------------------------
	private void SetRank(int _iRank)
	{
		Debug.Assert(null != m_labelRank);
		
		TsUtil.Activate(m_labelRank.gameObject, true);
		// Unlike the list rows, this rank text has no bold markup.
		m_labelRank.text = TsUtil.GetRankWithSuffix(_iRank);
	}
	
	//-----------------------------------------------
	private void SetCountryFlag(string _strCountry)
	{
		Debug.Assert(null != m_spriteCountryFlag);
		// A null or empty flag code is replaced by the global country setting's string form.
		if(string.IsNullOrEmpty(_strCountry))
		{
			_strCountry = SGT.Global.Country.ToString();
		}
		m_spriteCountryFlag.spriteName = string.Format("{0}", _strCountry);
		
	}
	
	//-----------------------------------------------
	private void SetCountryName(string _strCountryName)
	{
		Debug.Assert(null != m_labelCountryName);
		
		m_labelCountryName.text = string.Format("[b]{0}[/b]", _strCountryName);
	}
	
	//--------------------------------------------------
	private void SetNicknameOrID(TsRankingItemData _cRankingItemData)
	{
		Debug.Assert(null != m_labelNicknameOrID);
		
		string strIDOrNickname = string.Empty;
		
		if(!string.IsNullOrEmpty(_cRankingItemData.m_strUserNickname))
		{
			strIDOrNickname = _cRankingItemData.m_strUserNickname;
		}
		else if(!string.IsNullOrEmpty(_cRankingItemData.m_strUserID))
		{
			strIDOrNickname = _cRankingItemData.m_strUserID;
		}
		
		
		// When the reply carries neither a nickname nor an ID, TsUtil's own nickname-or-ID value
		// is used.
		if(string.IsNullOrEmpty(strIDOrNickname))
		{
			strIDOrNickname = TsUtil.GetMyNicknameOrID();
		}
		
		m_labelNicknameOrID.text = string.Format("[b]{0}[/b]", strIDOrNickname);
	}
	
	//--------------------------------------------------
	private void SetCount_AllPerfectPlus(int _iCount)
	{
		Debug.Assert(null != m_labelCount_AllPerfectPlus);
		// Plain {0} formatting shows 1234 as 1234, with no separator, unlike the N0 used in the
		// list rows.
		m_labelCount_AllPerfectPlus.text = string.Format("[b]{0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_AllCombo(int _iCount)
	{
		Debug.Assert(null != m_labelCount_AllCombo);
		m_labelCount_AllCombo.text = string.Format("[b]{0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetMedalScore(int _iMedalScore)
	{
		Debug.Assert(null != m_labelMedalScore);
		m_labelMedalScore.text = string.Format("[b]{0}[/b]", _iMedalScore);
	}
	
	#region UIEventMessage
	
	//--------------------------------------------------
	public void OnUIEventPlay()
	{
		// This only logs.
		Debug.Log("OnUIEventPlay()");
	}
	
	#endregion// UIEventMessage
}
