/*
 * Fills one row of a medal ranking list from a TsRankingItemData: the rank, a marker for the
 * player's own row, an avatar, the country flag, a name, the gold, silver and bronze counts, and
 * the medal score. SetInfo stores the item and then pushes each field to its widget in turn. The
 * avatar loads asynchronously, from Resources or from a local asset bundle depending on the avatar
 * table entry, and is shown only once OnCompleteAvatar receives a texture. If the row is inactive
 * when it is filled, the avatar load waits for OnEnable. OnDisable stops coroutines and drops the
 * stored item.
 */
using UnityEngine;

public class TsUIRankingItemController_Local : MonoBehaviour
{
	public GameObject m_goSelected;

	public UILabel m_labelRank;

	public UITexture m_textureAvatar;

	public UISprite m_spriteCountryFlag;

	public UILabel m_labelIDOrNickname;
	public UILabel m_labelCount_Gold;
	public UILabel m_labelCount_Silver;
	public UILabel m_labelCount_Bronze;

	public UILabel m_labelCount_MedalScore;

	/// <summary>
	/// Kept so that OnEnable can rerun the avatar load for a row that was filled while inactive.
	/// </summary>
	private TsRankingItemData m_cRankingItemData = null;

	//delayed load texture - local asset bundle
	private bool m_bDelayedLoadTexture = false;
	/// <summary>
	/// True while the fallback load of avatar 0 is in flight, so that a second failure in
	/// OnCompleteAvatar flips it back and ends the retries.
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
		// Replays only the avatar step that SetAvatar deferred, because SetInfo already wrote
		// every other widget while the row was inactive.
		if(true == m_bDelayedLoadTexture)
		{
			SetAvatar(m_cRankingItemData);
		}
	}
	
	//--------------------------------------------------
	private void OnDisable()
	{
		// Because the item is cleared here, enabling the row again without a new SetInfo passes
		// null to SetAvatar, which returns at once.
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
		// A null item is ignored, and the row keeps whatever it showed before.
		if(null == _cRankingItemData) return;

		m_cRankingItemData = _cRankingItemData;

		SetRankingInfomation(m_cRankingItemData);
	}

	//--------------------------------------------------
	private void SetRankingInfomation(TsRankingItemData _cRankingItemData)
	{
		if(null == _cRankingItemData) return;


		//rank
		SetRank(_cRankingItemData.m_iRank);

		//Mine
		SetMine(_cRankingItemData.m_bMine);

		//avatar
		SetAvatar(_cRankingItemData);

		//countryflag
		SetCountryFlag(_cRankingItemData.m_strCountryFlag);

		//Nicknameor userID
		SetIDOrNickname(_cRankingItemData);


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
		// The suffixed rank text is wrapped in [b]...[/b], the bold markup that UILabel renders.
		m_labelRank.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_iRank));
	}

	//--------------------------------------------------
	private void SetMine(bool _bMine)
	{
		Debug.Assert(null != m_goSelected);
		
		// The selection marker is active only when the item is flagged as the player's own.
		TsUtil.Activate(m_goSelected, _bMine);
	}

	//--------------------------------------------------
	private void SetAvatar(TsRankingItemData _cRankingItemData)
	{
		Debug.Assert(null != m_textureAvatar);
		if(null == _cRankingItemData) return;

		// The avatar is hidden first so that the previous texture is not shown while the new one
		// loads; every early return below leaves it hidden.
		TsUtil.Activate(m_textureAvatar.gameObject, false);

		//if inactive, texture load is delayed util active.
		if(!gameObject.activeInHierarchy)
		{
			// Loading from an inactive object is postponed, and OnEnable checks this flag to call
			// SetAvatar again.
			m_bDelayedLoadTexture = true;
			return;
		}

		// The index stays 0 when the player's own row is drawn but UserInfoTable is unavailable.
		int iAvatarIndex = 0;

		if(_cRankingItemData.m_bMine)
		{
			// For the player's own row, the avatar index comes from the user table rather than
			// from the ranking item.
			UserInfoTable cUserinfoTable = SGT.Table.GetTable<UserInfoTable>();
			if(null != cUserinfoTable)
			{
				iAvatarIndex = cUserinfoTable.GetAvatarIndex();
			}
		}
		else
		{
			iAvatarIndex = _cRankingItemData.m_iAvatarIndex;
		}

		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if(null == cAvatarListTable) return;

		AvatarListData iAvatarListData = cAvatarListTable.GetAvatarListData(iAvatarIndex);
		if(null == iAvatarListData) return;

		// Only the Default and Download types start a load; any other type leaves the avatar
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
		// OnCompleteAvatar handles both outcomes: it applies a texture, or it falls back when it
		// receives null.
		SGT.Data.LoadAsync_ForceResources<Texture>(strPath, OnCompleteAvatar);
	}

	//------------------------------------------
	private void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if(null == cAvatarListTable) return;

		// The asset name comes from the table's resource name, and the bundle name is then derived
		// from that asset name, so the two calls must stay in this order.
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
			// Trace: a first null flips the flag from false to true and requests avatar 0 from
			// Resources. If that request also returns null, the flag flips back to false, nothing
			// more is requested, and the avatar stays hidden.
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource(0);
			return;
		}

		m_textureAvatar.mainTexture = _cTexture;
		// The flag is cleared on success so that a later failed load can again fall back to avatar
		// 0.
		m_bLoadingDefaultAvatar = false;
		TsUtil.Activate(m_textureAvatar.gameObject, true);

		//reset flag
		m_bDelayedLoadTexture = false;
	}

	//-----------------------------------------------
	private void SetCountryFlag(string _strCountry)
	{
		Debug.Assert(null != m_spriteCountryFlag);
		// The sprite name is the flag code as given; a null code formats to an empty name.
		m_spriteCountryFlag.spriteName = string.Format("{0}", _strCountry);
	}

	//--------------------------------------------------
	private void SetIDOrNickname(TsRankingItemData _cRankingItemData)
	{
		Debug.Assert(null != m_labelIDOrNickname);
		if(null == _cRankingItemData) return;

		string strIDOrNickname = string.Empty;

		// The nickname is used first and the user ID second; when both are null or empty, the
		// label holds only the bold tags.
		if(!string.IsNullOrEmpty(_cRankingItemData.m_strUserNickname))
		{
			strIDOrNickname = _cRankingItemData.m_strUserNickname;
		}
		else if(!string.IsNullOrEmpty(_cRankingItemData.m_strUserID))
		{
			strIDOrNickname = _cRankingItemData.m_strUserID;
		}

		m_labelIDOrNickname.text = string.Format("[b]{0}[/b]", strIDOrNickname);
	}



	//--------------------------------------------------
	private void SetCount_Gold(int _iCount)
	{
		Debug.Assert(null != m_labelCount_Gold);
		// N0 adds group separators and no decimals; for example, 1234567 shows as 1,234,567 under
		// an English culture.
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
		m_labelCount_MedalScore.text = string.Format("[b]{0:N0}[/b]", _iMedalScore);
	}

	#region UIEventMessage

	//--------------------------------------------------
	public void OnUIEventPlay()
	{
		// This only logs and starts nothing.
		Debug.Log("OnUIEventPlay()");
	}

	#endregion// UIEventMessage
}
