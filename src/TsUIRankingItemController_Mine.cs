/*
 * Shows the player's own entry in the medal ranking, built from a country or total-country server
 * reply. Each SetInfo overload refills the one TsRankingItemData it keeps with SetInfoMyRank, then
 * uses the rank to choose a layout: -1 writes zeros for gold, silver, bronze and medal score, and
 * any other rank writes the values from the reply. Country flag and name fall back to the global
 * country and the player's own nickname or ID when the reply leaves them empty. Numbers appear
 * without digit grouping.
 */
using UnityEngine;

public class TsUIRankingItemController_Mine : MonoBehaviour
{
	public UILabel m_labelRank;
	public UISprite m_spriteCountryFlag;
	public UILabel m_labelCountryName;
	public UILabel m_labelNicknameOrID;
	public UILabel m_labelCount_Gold;
	public UILabel m_labelCount_Silver;
	public UILabel m_labelCount_Bronze;
	public UILabel m_labelMedalScore;
	
	
	
	/// <summary>
	/// Created once and reused; each SetInfo overwrites its fields through SetInfoMyRank instead of
	/// allocating a new item.
	/// </summary>
	private TsRankingItemData m_cRankingItemData = new TsRankingItemData();
	
	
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
	public void SetInfo(rank.getCountryMyRankRet _cgetCountryMyRankRet)
	{
		if(null == _cgetCountryMyRankRet) return;
		
		// This only runs if the field was set to null, since the field is initialised at creation.
		if(null == m_cRankingItemData)
		{
			m_cRankingItemData = new TsRankingItemData();
		}
		
		m_cRankingItemData.SetInfoMyRank(_cgetCountryMyRankRet);
		
		// A rank of -1 marks an unranked player, whose counts are shown as 0 instead of the item's
		// values.
		if(-1 == m_cRankingItemData.m_iRank)
		{
			SetEmptyRankingInfomation(m_cRankingItemData);
		}
		else
		{
			SetRankingInfomation(m_cRankingItemData);
		}
	}

	//-----------------------------------------------
	public void SetInfo(rank.getTotalCountryRankRet _cgetTotalCountryRankRet)
	{
		if(null == _cgetTotalCountryRankRet) return;
		
		if(null == m_cRankingItemData)
		{
			m_cRankingItemData = new TsRankingItemData();
		}
		
		// SetInfoMyRank is overloaded, so the same call converts either reply type.
		m_cRankingItemData.SetInfoMyRank(_cgetTotalCountryRankRet);
		
		if(-1 == m_cRankingItemData.m_iRank)
		{
			SetEmptyRankingInfomation(m_cRankingItemData);
		}
		else
		{
			SetRankingInfomation(m_cRankingItemData);
		}
	}
	
	//-----------------------------------------------
	private void SetEmptyRankingInfomation(TsRankingItemData _cRankingItemData)
	{
		// Rank, flag, country name and name are still written from the item; only the four numbers
		// are replaced by 0.
		if(null == _cRankingItemData) return;

		//rank
		SetRank(_cRankingItemData.m_iRank);

		//countryflag
		SetCountryFlag(_cRankingItemData.m_strCountryFlag);

		//countryname
		SetCountryName(_cRankingItemData.m_strCountryName);
		
		//id or name
		SetNicknameOrID(_cRankingItemData);
		
		//gold
		SetCount_Gold(0);

		//silver
		SetCount_Silver(0);

		//bronze
		SetCount_Bronze(0);

		//medalscore
		SetMedalScore(0);
	}
	
	//--------------------------------------------------
	private void SetRankingInfomation(TsRankingItemData _cRankingItemData)
	{
		if(null == _cRankingItemData) return;

		//rank
		SetRank(_cRankingItemData.m_iRank);

		//countryflag
		SetCountryFlag(_cRankingItemData.m_strCountryFlag);

		//countryname
		SetCountryName(_cRankingItemData.m_strCountryName);

		//id or name
		SetNicknameOrID(_cRankingItemData);

		//gold
		SetCount_Gold(_cRankingItemData.m_iCount_Gold);

		//silver
		SetCount_Silver(_cRankingItemData.m_iCount_Silver);

		//bronze
		SetCount_Bronze(_cRankingItemData.m_iCount_Bronze);

		//medalscore
		SetMedalScore(_cRankingItemData.m_iMedalScore);
	}

	//--------------------------------------------------
	private void SetRank(int _iRank)
	{
		Debug.Assert(null != m_labelRank);

		TsUtil.Activate(m_labelRank.gameObject, true);
		// The suffixed rank is written without the [b] markup that the list rows use.
		m_labelRank.text = TsUtil.GetRankWithSuffix(_iRank);
	}
	
	//-----------------------------------------------
	private void SetCountryFlag(string _strCountry)
	{
		Debug.Assert(null != m_spriteCountryFlag);
		// An empty or null code is replaced by the string form of SGT.Global.Country, so the flag
		// follows the app's country setting.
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

		// A null name formats to empty, leaving only the bold tags.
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
		

		// If both the nickname and the ID are empty, the player's own nickname or ID from TsUtil
		// is shown instead.
		if(string.IsNullOrEmpty(strIDOrNickname))
		{
			strIDOrNickname = TsUtil.GetMyNicknameOrID();
		}

		m_labelNicknameOrID.text = string.Format("[b]{0}[/b]", strIDOrNickname);
	}
	
	//--------------------------------------------------
	private void SetCount_Gold(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Gold);
		// Plain {0} gives ungrouped digits; for example, 1500 shows as 1500.
		m_labelCount_Gold.text = string.Format("[b]{0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_Silver(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Silver);
		m_labelCount_Silver.text = string.Format("[b]{0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_Bronze(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Bronze);
		m_labelCount_Bronze.text = string.Format("[b]{0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetMedalScore(int _iMedalScore)
	{
		Debug.Assert(null != m_labelMedalScore);
		// The medal score also uses plain {0}, so no separators are added.
		m_labelMedalScore.text = string.Format("[b]{0}[/b]", _iMedalScore);
	}
	
	#region UIEventMessage

	//--------------------------------------------------
	public void OnUIEventPlay()
	{
		// Only logs; this row triggers no action.
		Debug.Log("OnUIEventPlay()");
	}

	#endregion// UIEventMessage
}
