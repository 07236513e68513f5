/*
 * Fills the out-game ranking screen from the cached main ranking response, and opens detailed
 * ranking popups on request. Each time the object is enabled, Initialize first resets the three
 * nation slots and the player's local, individual and masters labels to a placeholder rank. It
 * then overwrites whichever sections SGT.API.GetRankMainReturn actually carries. The four public
 * OnUIEventOpen methods each send a ranking request, and the matching popup opens only when that
 * request's response callback fires. While the screen is active, Escape returns to the main view
 * unless a popup or a back-key panel is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using rank;

public class TsUIOutGameMainManager_Ranking : TsUIOutGameMainManager_Base
{
    /// <summary>
    /// These three slots receive entries 0, 1 and 2 of the country rank list in that order, and a
    /// slot left null is skipped.
    /// </summary>
    public TsUINationRankingController	m_cNationRankingController_1st = null;
    public TsUINationRankingController	m_cNationRankingController_2nd = null;
    public TsUINationRankingController	m_cNationRankingController_3rd = null;
    /// <summary>
    /// The sprite name is a country string: the player's SGT.Global.Country at init, then the
    /// server's upper-cased U_country once data arrives.
    /// </summary>
    public UISprite						m_spriteLocalRank_CountryFlag_Mine = null;
    public UILabel						m_labelLocalRank_Mine = null;
    public UILabel						m_labelIndividualRank_Mine = null;
	public UILabel						m_labelMastersRank_Mine = null;
    

    #region Unity Function
    /// <summary>
    /// On Start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// On Enable
    /// </summary>
    void OnEnable()
    {
        AddEvent();

        // Initialize runs on every enable, so the labels are reset and refilled each time the
        // screen is shown, not only the first time.
        Initialize();

		SGT.Analytics.LogScreen("OutGame", "Ranking", "Main");
    }

    /// <summary>
    /// On Disable
    /// </summary>
    void OnDisable()
    {
        RemoveEvent();

        CancelInvoke();

        StopAllCoroutines();
    }

    void Update()
    {
		// Update keeps running here only while the object is active in the hierarchy, so a hidden
		// ranking screen never reacts to Escape.
		if(null == this.gameObject || false == this.gameObject.activeInHierarchy)
			return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape reaches OnActiveMain only when no popup and no back-key panel is active.
			if(SGT.UIOutGame.IsActiveAnyPopup())
				return;

			if(SGT.UIOutGame.IsActiveAnyPanelWithHWBackKey())
				return;

			OnActiveMain();
		}
    }
    #endregion

    #region Event Function
    /// <summary>
    /// On Add Event
    /// </summary>
    void AddEvent()
    {
    }

    /// <summary>
    /// On Remove Event
    /// </summary>
    void RemoveEvent()
    {
    }
    #endregion

    #region Main Function
    /// <summary>
    /// Initialize
    /// </summary>
    void Initialize()
    {
		// Resetting first means that when the cached response or one of its sections is missing,
		// the screen shows the placeholder rank rather than values left from an earlier showing.
		InitNationRank();

		getRankMainReturn tempRankData = SGT.API.GetRankMainReturn;

		// With no cached response, every section keeps the placeholder set just above.
		if (tempRankData == null || tempRankData.Data == null )
			return;


		// Each setter null-checks its own section, so a partial response fills some sections and
		// leaves the rest on their placeholder.
		SetNationRank(tempRankData.Data.Country_rank);
		SetMyLocalRank(tempRankData.Data.My_country_rank);
		SetMyIndividualRank(tempRankData.Data.Total_country_my_rank);
		SetMyMastersRank(tempRankData.Data.Masters_rank);


    }

    void InitNationRank()
    {
        if (null != m_cNationRankingController_1st)
            m_cNationRankingController_1st.InitNationRank();

        if (null != m_cNationRankingController_2nd)
            m_cNationRankingController_2nd.InitNationRank();

        if (null != m_cNationRankingController_3rd)
            m_cNationRankingController_3rd.InitNationRank();

        InitMyLocalRank();
        InitMyIndividualRank();
		InitMyMastersRank();
    }

    void InitMyLocalRank()
    {
        Debug.Assert(null != m_spriteLocalRank_CountryFlag_Mine);
        Debug.Assert(null != m_labelLocalRank_Mine);

        m_spriteLocalRank_CountryFlag_Mine.spriteName = string.Format("{0}", SGT.Global.Country.ToString());
        // Each Init method passes -1 to GetRankWithSuffix as the rank shown before real data is
        // applied, wrapped in bold markup like the real ranks.
        m_labelLocalRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(-1));
    }

    void InitMyIndividualRank()
    {
        Debug.Assert(null != m_labelIndividualRank_Mine);

        // init rank
        m_labelIndividualRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(-1));
    }



	void InitMyMastersRank()
	{
		Debug.Assert(null != m_labelMastersRank_Mine);

		// init rank
		m_labelMastersRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(-1));
	}



    void SetNationRank(List<getCountryRankRetDataInfo> _country_rank)
    {
        if (_country_rank == null)
            return;

        // Only the first three entries are used. With a list of two, the 1st and 2nd slots are
        // filled and the 3rd keeps its InitNationRank state. Entries past index 2 are ignored.
        for (int i = 0; i < _country_rank.Count; i++)
        {
            if (i == 0)
            {
                SetNationRank(ref m_cNationRankingController_1st, _country_rank[i]);
            }
            else if (i == 1)
            {
                SetNationRank(ref m_cNationRankingController_2nd, _country_rank[i]);
            }
            else if (i == 2)
            {
                SetNationRank(ref m_cNationRankingController_3rd, _country_rank[i]);
            }
        }
    }

    /// <summary>
    /// The controller is passed by ref but never reassigned here. A null controller, a missing
    /// country table or an unknown country leaves the slot as initialized.
    /// </summary>
    void SetNationRank(ref TsUINationRankingController _cNationRankingController, getCountryRankRetDataInfo _nationRank)
    {
        if (null != _cNationRankingController)
        {
            eCountry eCountry = SGT.Global.Country;
            CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
            if (cCountryTable == null)
                return;

            // The server's country string is upper-cased before being parsed into eCountry, so the
            // lookup does not depend on the case the server sends.
            CountryData cCountryData = cCountryTable.GetCountryData(TsUtil.StringToEnum<eCountry>(_nationRank.Country.ToUpper()));
            if (cCountryData == null)
                return;

            // The entry, its country table row and the player's own country are combined into one
            // item, and that item is what the slot controller displays.
            TsRankingItemData cItemData = new TsRankingItemData(_nationRank, ref cCountryData, eCountry);
            _cNationRankingController.SetNationRankingInfomation(cItemData);
        }

    }

    void SetMyLocalRank(getCountryMyRankRet _my_country_rank)
    {
        Debug.Assert(null != m_spriteLocalRank_CountryFlag_Mine);
        Debug.Assert(null != m_labelLocalRank_Mine);
        if (_my_country_rank == null)
            return;

        // The flag now comes from the server's country string, which replaces the enum-based name
        // that InitMyLocalRank set.
        m_spriteLocalRank_CountryFlag_Mine.spriteName = string.Format("{0}", _my_country_rank.U_country.ToUpper());
        m_labelLocalRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_my_country_rank.Rank));
    }

    void SetMyIndividualRank(getTotalCountryRankRet _total_country_my_rank)
    {
        Debug.Assert(null != m_labelIndividualRank_Mine);
        if (_total_country_my_rank == null)
            return;

        m_labelIndividualRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_total_country_my_rank.Rank));
    }


	void SetMyMastersRank(getMastersRankRet _total_masters_my_rank)
	{
		Debug.Assert(null != m_labelMastersRank_Mine);

		if (_total_masters_my_rank == null)
			return;

		m_labelMastersRank_Mine.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_total_masters_my_rank.Rank));
	}


    private void ReqGetNationRank()
    {
        // On success the nation popup opens. The error callback is empty, so a failed request
        // opens nothing.
        SGT.API.ReqGetCountryRank(OnRecv_Nation, OnError_Nation, true);
    }

    private void OnRecv_Nation(getCountryRankReturn _onRecv)
    {
        OnOpenRank_Nation();
    }

    private void OnError_Nation(common.errorRetCode _onError, bool _isOpenPopup)
    {
    }


    private void ReqGetLocalRank()
    {
        // The local ranking request is made for the player's own SGT.Global.Country, passing 1 and
        // 100 like the other detailed requests.
        SGT.API.ReqGetCountryMyRank(SGT.Global.Country, 1, 100, OnRecv_Local, OnError_Local, true);
    }

    private void OnRecv_Local(getCountryMyRankReturn _onRecv)
    {
        OnOpenRank_Local();
    }

    private void OnError_Local(common.errorRetCode _onError, bool _isOpenPopup)
    {
    }


    private void ReqGetIndividualRank()
    {
        SGT.API.ReqGetTotalCountryRank(1, 100, OnRecv_Individual, OnError_Individual, true);
    }

    private void OnRecv_Individual(getTotalCountryRankReturn _onRecv)
    {
        OnOpenRank_Individual();
    }

    private void OnError_Individual(common.errorRetCode _onError, bool _isOpenPopup)
    {
    }


	private void ReqGetMastersRank()
	{
		SGT.API.ReqGetMastersRank(1, 100, OnRecv_Masters, OnError_Masters, true);
	}
	
	private void OnRecv_Masters(getMastersRankReturn _onRecv)
	{
		OnOpenRank_Masters();
	}
	
	private void OnError_Masters(common.errorRetCode _onError, bool _isOpenPopup)
	{
	}

    /// <summary>
    /// The popup opens only after the response has arrived. Its OK and Cancel callbacks do nothing
    /// on this screen.
    /// </summary>
    private void OnOpenRank_Nation()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Rank_Nation, OnOK_Nation, OnCancel_Nation, null);
    }

    private void OnOK_Nation()
    {
    }

    private void OnCancel_Nation()
    {
    }


    private void OnOpenRank_Local()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Rank_Local, OnOK_Local, OnCancel_Local, null);
    }

    private void OnOK_Local()
    {
    }

    private void OnCancel_Local()
    {
    }


    private void OnOpenRank_Individual()
    {
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Rank_Individual, OnOK_Individual, OnCancel_Individual, null);
    }

    private void OnOK_Individual()
    {
    }

    private void OnCancel_Individual()
    {
    }


	private void OnOpenRank_Masters()
	{
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Rank_Masters, OnOK_Masters, OnCancel_Masters, null);
	}
	
	private void OnOK_Masters()
	{

	}
	
	private void OnCancel_Masters()
	{

	}


	
	/// <summary>
	/// This is a public entry point for UI events. It logs, then sends the request, and the popup
	/// appears later through OnRecv_Nation.
	/// </summary>
	public void OnUIEventOpenNation()
	{
		Debug.Log ("OnUIEventOpenNation()");
		ReqGetNationRank ();

	}
	public void OnUIEventOpenLocal()
	{
		Debug.Log ("OnUIEventOpenLocal()");
		ReqGetLocalRank ();

	}
	public void OnUIEventOpenIndividual()
	{
		Debug.Log ("OnUIEventOpenIndividual()");
		ReqGetIndividualRank ();
	}
	public void OnUIEventOpenMasters()
	{
		Debug.Log ("OnUIEventOpenMasters()");
		ReqGetMastersRank ();


	}




    #endregion
}
