/*
 * Fills one row of the country ranking with the rank, flag, country name and medal counts from a
 * TsRankingItemData. The player's own row shows the selection object, and every other row shows
 * the gradient. Tapping the row reaches OnUIEventOpenLocalRank, which requests rank data for the
 * stored item's country; when the reply arrives, the local rank popup opens. OnDisable clears the
 * stored item, so a tap before the next SetInfo sends no request.
 */
using UnityEngine;

public class TsUIRankingItemController_Nation : MonoBehaviour
{
	public GameObject m_goSelected;
	/// <summary>
	/// Shown on every row except the player's own; SetMine always sets it to the opposite of
	/// m_goSelected.
	/// </summary>
	public GameObject m_goGradient;

	public UILabel m_labelRank;

	public UISprite m_spriteCountryFlag;
	public UILabel m_labelUserNickname;
	
	public UILabel m_labelCount_Gold;
	public UILabel m_labelCount_Silver;
	public UILabel m_labelCount_Bronze;
	
	public UILabel m_labelCount_MedalScore;
	
	/// <summary>
	/// Supplies m_eCountry for the local rank request; it is null after OnDisable until SetInfo is
	/// called again.
	/// </summary>
	private TsRankingItemData m_cRankingItemData = null;
		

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

		//make it empty
		m_cRankingItemData = null;
	}
#endregion //popular


	//-----------------------------------------------
	private void Initialize()
	{
	}

	//-----------------------------------------------
	public void SetInfo(TsRankingItemData _cRankingItemData)
	{
		// Unlike the other row controllers, there is no early return on null here; the assert is
		// the only check.
		Debug.Assert(null != _cRankingItemData);

		m_cRankingItemData = _cRankingItemData;

		SetRankingInfomation(m_cRankingItemData);
	}

	//--------------------------------------------------
	private void SetRankingInfomation(TsRankingItemData _cRankingItemData)
	{
		Debug.Assert(null != _cRankingItemData);

		//rank
		SetRank(_cRankingItemData.m_iRank);

		//Mine
		SetMine(_cRankingItemData.m_bMine);

		//countryflag
		SetCountryFlag(_cRankingItemData.m_strCountryFlag);

		//countryname
		SetCountryName(_cRankingItemData.m_strCountryName);
		

		//gold
		SetCount_Gold(_cRankingItemData.m_iCount_Gold);
		
		//silver
		SetCount_Silver(_cRankingItemData.m_iCount_Silver);
		
		//bronze
		SetCount_Bronze(_cRankingItemData.m_iCount_Bronze);

		//score
		SetCount_MedalScore(_cRankingItemData.m_iMedalScore);
	}

	//--------------------------------------------------
	private void SetRank(int _iRank)
	{
		Debug.Assert(null != m_labelRank);
		TsUtil.Activate(m_labelRank.gameObject, true);
		// The suffixed rank is shown in bold through UILabel markup.
		m_labelRank.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_iRank));
	}

	//--------------------------------------------------
	private void SetMine(bool _bMine)
	{
		Debug.Assert(null != m_goSelected);
		Debug.Assert(null != m_goGradient);
		
		// Exactly one of the selection object and the gradient is active for any row.
		TsUtil.Activate(m_goSelected, _bMine);

		//show gradient when not mine
		TsUtil.Activate(m_goGradient, !_bMine);
	}

	//-----------------------------------------------
	private void SetCountryFlag(string _strCountry)
	{
		Debug.Assert(null != m_spriteCountryFlag);
		m_spriteCountryFlag.spriteName = string.Format("{0}", _strCountry);
	}

	//--------------------------------------------------
	private void SetCountryName(string _strCountryName)
	{
		Debug.Assert(null != m_labelUserNickname);
		// The label named for a nickname holds the country name in this row.
		m_labelUserNickname.text = string.Format("[b]{0}[/b]", _strCountryName);
	}

	//--------------------------------------------------
	private void SetCount_Gold(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Gold);
		// N0 grouping; for example, 25000 shows as 25,000 under an English culture.
		m_labelCount_Gold.text = string.Format("[b]{0:N0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_Silver(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Silver);
		m_labelCount_Silver.text = string.Format("[b]{0:N0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_Bronze(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Bronze);
		m_labelCount_Bronze.text = string.Format("[b]{0:N0}[/b]", _iCount);
	}

	//------------------------------------------------
	private void SetCount_MedalScore(int _iMedalScore)
	{
		Debug.Assert(null != m_labelCount_MedalScore);
		// Medal score uses the same N0 grouping as the counts.
		m_labelCount_MedalScore.text = string.Format("[b]{0:N0}[/b]", _iMedalScore);
	}
	
	
	
	//--------------------------------------------------
	private void ReqGetLocalRank()
	{
		// No request is sent while no item is stored.
		if(null == m_cRankingItemData) return;

		// Requests rank data for the stored country. The reply's content is not read: OnRecv_Local
		// only opens the popup, and OnError_Local does nothing.
		SGT.API.ReqGetCountryMyRank(
			m_cRankingItemData.m_eCountry,
			1, 100, 
			OnRecv_Local, OnError_Local, true);
	}
	
	//-----------------------------------------------
	private void OnRecv_Local(rank.getCountryMyRankReturn _onRecv)
	{
		//popup
		OnEventOpenLocalRank();
	}

	//-----------------------------------------------
	private void OnError_Local(common.errorRetCode _onError, bool _isOpenPopup)
	{
	}
    
    //--------------------------------------------------
    private void OnEventOpenLocalRank()
    {
    	// Opens the local rank popup with OK and cancel handlers that do nothing; within this
    	// class it runs only after a successful request.
    	SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Rank_Local, OnOK_Local, OnCancel_Local);
    }
    
    //--------------------------------------------------
    private void OnOK_Local()
    {
    }
    
    //--------------------------------------------------
    private void OnCancel_Local()
    {
    	
    }
	#region UIEventMessage
	
	//--------------------------------------------------
	public void OnUIEventOpenLocalRank()
	{
		Debug.Log("OnUIEventOpenLocalRank()");
		
		// The log line comes first; the popup opens later, from the reply callback, not here.
		ReqGetLocalRank();
	}
	
	#endregion// UIEventMessage
}
