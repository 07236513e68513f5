/*
 * Fills one row of the masters ranking list from a TsRankingItemData_Masters: the rank, a marker
 * for the player's own row, an avatar, the country flag, a name, the All-PerfectPlus and All-Combo
 * counts, and the medal score. SetInfo keeps the item and writes each field in a fixed order. The
 * avatar comes from Resources or from a local asset bundle, depending on the avatar table's
 * download type, and becomes visible only when OnCompleteAvatar gets a texture. Rows filled while
 * inactive defer the avatar load until OnEnable, and OnDisable drops the stored item.
 */
using UnityEngine;

public class TsUIRankingItemController_Masters : MonoBehaviour
{
	public GameObject m_goSelected;
	
	public UILabel m_labelRank;
	
	public UITexture m_textureAvatar;
	
	public UISprite m_spriteCountryFlag;
	
	public UILabel m_labelIDOrNickname;
	
	public UILabel m_labelCount_AllPerfectPlus;

	public UILabel m_labelCount_AllCombo;
	
	public UILabel m_labelCount_MedalScore;
	
	
	/// <summary>
	/// OnEnable reads this field to redo a deferred avatar load, and OnDisable sets it back to
	/// null.
	/// </summary>
	private TsRankingItemData_Masters m_cRankingItemData_Masters = null;
	
	//delayed load texture - local asset bundle
	private bool m_bDelayedLoadTexture = false;
	/// <summary>
	/// Marks that the fallback avatar 0 is being loaded, which limits the fallback to a single
	/// attempt.
	/// </summary>
	private bool m_bLoadingDefaultAvatar = false;
	
	
	
	#region popular
	//--------------------------------------------------
	private void Start()
	{
	}
	
	//--------------------------------------------------
	private void OnEnable()
	{
		// SetAvatar set the flag because the row was inactive, so only the avatar is still
		// missing.
		if(true == m_bDelayedLoadTexture)
		{
			SetAvatar(m_cRankingItemData_Masters);
		}
	}
	
	//--------------------------------------------------
	private void OnDisable()
	{
		// After this, a re-enable with no new SetInfo calls SetAvatar with null, which does
		// nothing.
		this.StopAllCoroutines();
		
		//make it empty
		m_cRankingItemData_Masters = null;
	}
	#endregion //popular
	
	
	//-----------------------------------------------
	private void Initialize()
	{
	}
	
	//-----------------------------------------------
	public void SetInfo(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		// Null input is ignored, so the row keeps its previous content.
		if(null == _cRankingItemData_Masters) return;
		
		m_cRankingItemData_Masters = _cRankingItemData_Masters;
		
		SetRankingInfomation(m_cRankingItemData_Masters);
	}
	
	//--------------------------------------------------
	private void SetRankingInfomation(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		if(null == _cRankingItemData_Masters) return;
		
		//rank
		SetRank(_cRankingItemData_Masters.m_iRank);
		
		//Mine
		SetMine(_cRankingItemData_Masters.m_bMine);
		
		//avatar
		SetAvatar(_cRankingItemData_Masters);

		//countryflag
		SetCountryFlag(_cRankingItemData_Masters.m_strCountryFlag);
		
		//Nicknameor userID
		SetIDOrNickname(_cRankingItemData_Masters);
		
		
		//Cleared All-PerfectPlus
		SetCount_AllPerfectPlus(_cRankingItemData_Masters.m_iCount_AllPerfectPlus);

		//Cleared All-Combo
		SetCount_AllCombo(_cRankingItemData_Masters.m_iCount_AllCombo);

		//score
		SetCount_MedalScore(_cRankingItemData_Masters.m_iMedalScore);
	}

	//--------------------------------------------------
	private void SetRank(int _iRank)
	{
		Debug.Assert(null != m_labelRank);
		
		TsUtil.Activate(m_labelRank.gameObject, true);
		// The rank text goes through TsUtil's suffix helper and is then bolded with UILabel
		// markup.
		m_labelRank.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_iRank));
	}
	
	//--------------------------------------------------
	private void SetMine(bool _bMine)
	{
		Debug.Assert(null != m_goSelected);
		
		// The marker follows m_bMine directly: it is on for the player's own row and off
		// otherwise.
		TsUtil.Activate(m_goSelected, _bMine);
	}
	
	//--------------------------------------------------
	private void SetAvatar(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		Debug.Assert(null != m_textureAvatar);
		if(null == _cRankingItemData_Masters) return;
		
		// Any early return below leaves the avatar hidden; only a successful load shows it again.
		TsUtil.Activate(m_textureAvatar.gameObject, false);
		
		//if inactive, texture load is delayed util active.
		if(!gameObject.activeInHierarchy)
		{
			// The load is deferred because the object is not active in the hierarchy; OnEnable
			// retries it.
			m_bDelayedLoadTexture = true;
			return;
		}
		
		// Used as is when the user table is missing for the player's own row.
		int iAvatarIndex = 0;
		
		if(_cRankingItemData_Masters.m_bMine)
		{
			// The player's own row takes its avatar from the user's current setting instead of the
			// ranking item's index.
			UserInfoTable cUserinfoTable = SGT.Table.GetTable<UserInfoTable>();
			if(null != cUserinfoTable)
			{
				iAvatarIndex = cUserinfoTable.GetAvatarIndex();
			}
		}
		else
		{
			iAvatarIndex = _cRankingItemData_Masters.m_iAvatarIndex;
		}
		
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if(null == cAvatarListTable) return;
		
		AvatarListData iAvatarListData = cAvatarListTable.GetAvatarListData(iAvatarIndex);
		if(null == iAvatarListData) return;
		
		// Only Default and Download start a load; any other download type leaves the avatar
		// hidden.
		switch(iAvatarListData.downloadType)
		{
			case eDownloadType.Default:
			{
				LoadAsyncTexture_Resource(iAvatarListData.iIndex);
				
				break;
			}
				
			case eDownloadType.Download:
			{
				LoadAsyncTexture_LocalAssetBundle(iAvatarListData.iIndex);
				
				break;
			}
		}
	}
	
	//------------------------------------------
	private void LoadAsyncTexture_Resource(int _iAvatarIndex)
	{
		string strPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
		// The same callback serves normal loads and the avatar-0 fallback.
		SGT.Data.LoadAsync_ForceResources<Texture>(strPath, OnCompleteAvatar);
	}
	
	//------------------------------------------
	private void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if(null == cAvatarListTable) return;
		
		// The bundle name is computed from the asset name built on the line before, so the asset
		// name must come first.
		string strLocalAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strLocalAssetName);
		
		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strLocalAssetName, OnCompleteAvatar);
	}
	
	//------------------------------------------
	private void OnCompleteAvatar(Texture _cTexture)
	{
		if(null == m_textureAvatar) return;
		
		// A failed load falls back to the built-in avatar at index 0.
		if(null == _cTexture)
		{
			// Avatar 0 is tried once; if it fails too, no further load is issued.
			m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource(0);
			return;
		}
		
		m_textureAvatar.mainTexture = _cTexture;
		// Reset on success so that the next failure may fall back again.
		m_bLoadingDefaultAvatar = false;
		TsUtil.Activate(m_textureAvatar.gameObject, true);
		
		//reset flag
		m_bDelayedLoadTexture = false;
	}
	
	//-----------------------------------------------
	private void SetCountryFlag(string _strCountry)
	{
		Debug.Assert(null != m_spriteCountryFlag);
		// The flag code becomes the sprite name unchanged; null yields an empty name.
		m_spriteCountryFlag.spriteName = string.Format("{0}", _strCountry);
	}
	
	//--------------------------------------------------
	private void SetIDOrNickname(TsRankingItemData_Masters _cRankingItemData_Masters)
	{
		Debug.Assert(null != m_labelIDOrNickname);
		if(null == _cRankingItemData_Masters) return;
		
		string strIDOrNickname = string.Empty;
		
		// A nickname takes precedence over a user ID; with neither, the label shows empty bold
		// tags.
		if(!string.IsNullOrEmpty(_cRankingItemData_Masters.m_strUserNickname))
		{
			strIDOrNickname = _cRankingItemData_Masters.m_strUserNickname;
		}
		else if(!string.IsNullOrEmpty(_cRankingItemData_Masters.m_strUserID))
		{
			strIDOrNickname = _cRankingItemData_Masters.m_strUserID;
		}
		
		m_labelIDOrNickname.text = string.Format("[b]{0}[/b]", strIDOrNickname);
	}
	
	
	
	//--------------------------------------------------
	private void SetCount_AllPerfectPlus(int _iCount)
	{
		Debug.Assert(null != m_labelCount_AllPerfectPlus);
		// N0 groups digits without decimals; for example, 12345 shows as 12,345 under an English
		// culture.
		m_labelCount_AllPerfectPlus.text = string.Format("[b]{0:N0}[/b]", _iCount);
	}
	
	//--------------------------------------------------
	private void SetCount_AllCombo(int _iCount)
	{
		Debug.Assert(null != m_labelCount_AllCombo);
		m_labelCount_AllCombo.text = string.Format("[b]{0:N0}[/b]", _iCount);
	}
	
	//------------------------------------------------
	private void SetCount_MedalScore(int _iMedalScore)
	{
		Debug.Assert(null != m_labelCount_MedalScore);
		// Uses the same N0 grouping as the other counts.
		m_labelCount_MedalScore.text = string.Format("[b]{0:N0}[/b]", _iMedalScore);
	}
	
	#region UIEventMessage
	
	//--------------------------------------------------
	public void OnUIEventPlay()
	{
		// Only writes a log line.
		Debug.Log("OnUIEventPlay()");
	}
	
	#endregion// UIEventMessage
}
