/*
 * Fills one row of a mail list. SetInfo stores the row's index, expiry time and item data, writes
 * the labels and icons, and then sets the buttons and read marks from that data. UpdateTick is
 * called with the server time. It rewrites the remaining-time label and switches the row between
 * expired and active, and that switch re-evaluates the buttons. SetButton reads both the stored
 * item data and the state left by the last tick, so SetInfo must store the item data before
 * calling it. Avatar textures load asynchronously and fall back to avatar 0 on failure, and button
 * clicks are forwarded through DelegateTest with the row index.
 */
using System;
using UnityEngine;

public class TsUIItemPostController : TsUIItemPostBase
{
    /// <summary>
    /// Only None and Expired are ever assigned. SetButton checks for Expired and treats every other
    /// value alike.
    /// </summary>
    private enum State { None, Expired, Receieve, Delete}

    [SerializeField] private UILabel m_lbMainText;
    [SerializeField] private UILabel m_lbSubText;
    [SerializeField] private UILabel m_lbMainTextCenter;
    [SerializeField] private UILabel m_lbRemainTime;

    [SerializeField] private UISprite m_spIcon;

    [SerializeField] private GameObject m_goFirstItemSlot;
    [SerializeField] private UISprite m_spItemIcon;

    [SerializeField] private GameObject m_goDetail;
    [SerializeField] private GameObject m_goBtnOK;
    [SerializeField] private GameObject m_goBtnDelete;
    [SerializeField] private GameObject m_goBtnReceive;
    [SerializeField] private GameObject m_goBtnView;
    [SerializeField] private GameObject m_goNotOpenMark;
    [SerializeField] private GameObject m_goOpenMark;
    public System.Action<int, GameObject, string> DelegateTest;
    public int Index { get; private set; }
    /// <summary>
    /// The expiry is compared with the svrTime passed to UpdateTick, and the difference is read as
    /// seconds.
    /// </summary>
    private long m_expireTime = 0L;
    private State m_curState = State.None;
    /// <summary>
    /// True while the fallback avatar 0 is loading after a failed load.
    /// </summary>
    private bool m_bLoadingDefaultAvatar = false;

    private TsUtil.ItemData m_itemData;

    public void SetInfo(int index, string mainText, ref TsUtil.ItemData itemData, long delTime, bool isNotice)
    {
        Index = index;
        m_expireTime = delTime;
        m_itemData = itemData;
        m_lbMainText.text = mainText;
        m_lbSubText.text = TsUtil.GetItemListText(m_itemData);
        m_lbMainTextCenter.text = mainText;
        m_spIcon.spriteName = isNotice ? "noticletter" : "present";
        // Rows with items show the main label and the item-list label. Rows without items show
        // only the centred main text.
        m_lbMainText.gameObject.SetActive(itemData.HaveItems);
        m_lbSubText.gameObject.SetActive(itemData.HaveItems);
        m_lbMainTextCenter.gameObject.SetActive(!itemData.HaveItems);

        // Uses m_curState from the last UpdateTick, which is None until a tick runs, so a new row
        // starts with active buttons.
        SetButton();
        SetIcon(itemData);
        SetState(itemData);
    }

    public void SetTexture(Texture txAvatar)
    {
        m_txAvatar.mainTexture = txAvatar;
    }

    public void SetTextureMusic(Texture txMusic)
    {
        // Before the first texture change, the material is replaced by a copy named as a marker,
        // so the texture is set on this widget's own material rather than on the one it was given.
        // Later calls reuse that copy.
        if (m_txMusic.material.name != "material_instance")
        {
            var instanceMaterial = new Material(m_txMusic.material);
            instanceMaterial.name = "material_instance";
            m_txMusic.material = instanceMaterial;
        }

        m_txMusic.material.mainTexture = txMusic;
    }

    public void UpdateTick(long svrTime)
    {
        // The difference is treated as seconds, because ticks per millisecond times 1000 gives
        // ticks per second. For example, 90 remaining gives 900,000,000 ticks, which is 1 minute
        // 30 seconds, so the minute branch shows 1.
        var remainTime = new TimeSpan((m_expireTime - svrTime) * TimeSpan.TicksPerMillisecond * 1000L);

        // More than ten years left is shown as no limit. Each later branch shows only the largest
        // non-zero unit, so 1 day 5 hours shows just the day count.
        if (remainTime.TotalDays > 3650)
            m_lbRemainTime.text = TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_NOLIMIT);
        else if (remainTime.Days > 0)
            m_lbRemainTime.text = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_DAY), remainTime.Days);
        else if (remainTime.Hours > 0)
            m_lbRemainTime.text = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_HOUR), remainTime.Hours);
        else if (remainTime.Minutes > 0)
            m_lbRemainTime.text = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_MINUTE), remainTime.Minutes);
        else if (remainTime.Seconds > 0)
            m_lbRemainTime.text = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_SECOND), remainTime.Seconds);
        else
            m_lbRemainTime.text = TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_EXPIRED);

        // Zero or negative remaining time marks the row expired. Any positive time sets it back to
        // None, so the state always follows the latest tick.
        if (remainTime.TotalMilliseconds <= 0)
            m_curState = State.Expired;
        else
            m_curState = State.None;

        SetButton();
    }

    private void SetButton()
    {
        // Expired rows hide all four action buttons and leave the detail object as it was.
        if (m_curState == State.Expired)
        {
            m_goBtnOK.gameObject.SetActive(false);
            m_goBtnDelete.SetActive(false);
            m_goBtnReceive.SetActive(false);
            m_goBtnView.SetActive(false);
        }
        else
        {
            // Regular posts can be deleted once received, while notices must also be read. For
            // example, a received but unread notice hides Delete and Receive and shows View.
            var bDelete = (m_itemData.m_isNotice == false && m_itemData.IsState(TsUtil.eTypeState.Receive)) || (m_itemData.m_isNotice == true && m_itemData.IsState(TsUtil.eTypeState.Receive) && m_itemData.IsState(TsUtil.eTypeState.Read));
            m_goBtnOK.gameObject.SetActive(false);
            m_goBtnDelete.SetActive(bDelete);
            m_goBtnReceive.SetActive(!m_itemData.IsState(TsUtil.eTypeState.Receive));
            m_goBtnView.SetActive(m_itemData.m_isNotice && m_itemData.IsState(TsUtil.eTypeState.Receive) && !m_itemData.IsState(TsUtil.eTypeState.Read));

            m_goDetail.SetActive(true);
        }
    }

    private void SetIcon(TsUtil.ItemData itemData)
    {
        bool HaveItem = itemData.m_itemList != null && itemData.m_itemList.Count > 0;
        // Only the first attached item decides the icon. A null or empty list passes None and
        // hides the slot.
        TsUtil.eTypeItem firstItemType = HaveItem ? TsUtil.ConvertItemType(itemData.m_itemList[0].Item_type) : TsUtil.eTypeItem.None;

        m_goFirstItemSlot.SetActive(HaveItem);

        SetItemIcon(firstItemType);
    }

    private void SetState(TsUtil.ItemData itemData)
    {
        m_goNotOpenMark.SetActive(!itemData.IsState(TsUtil.eTypeState.Read));
        m_goOpenMark.SetActive(itemData.IsState(TsUtil.eTypeState.Read));
    }

	void SetAvatar( int avatarIdx )
	{
		AvatarListTable t = SGT.Table.GetTable<AvatarListTable>();
		if ( t == null )
			return;

		AvatarListData d = t.GetAvatarListData( avatarIdx );
		if ( d == null )
			return;

		// A download type other than these two loads nothing.
		switch ( d.downloadType )
		{
		case eDownloadType.Default:
			LoadAsyncTexture_Resource(d.iIndex);
			break;
		case eDownloadType.Download:
			LoadAsyncTexture_LocalAssetBundle(d.iIndex);
			break;
		}
	}

	void LoadAsyncTexture_Resource(int _iAvatarIndex)
	{
		string strPath = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);

		SGT.Data.LoadAsync_ForceResources<Texture>(strPath, OnCompleteAvatar);
	}

	void LoadAsyncTexture_LocalAssetBundle(int _iAvatarIndex)
	{
		AvatarListTable t = SGT.Table.GetTable<AvatarListTable>();
		if ( t == null )
			return;

		// The bundle name is derived from the asset name computed here, so these two lines must
		// stay in this order.
		string strCDNPath = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, t.GetAvatarResourceName(_iAvatarIndex));
		string strBundleID = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strCDNPath);

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleID, strCDNPath, OnCompleteAvatar, 0);
	}

	void OnCompleteAvatar(Texture _cTexture)
	{
		if (null == m_txAvatar)
			return;

		if (null == _cTexture)
		{
			// Avatar 0 is tried once; if it fails too, no further load is issued.
			m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource(0);
			return;
		}

		m_txAvatar.mainTexture = _cTexture;
		// Clearing the flag after any success means a later failed load again gets one fallback
		// attempt.
		m_bLoadingDefaultAvatar = false;
	}

    public void OnMessageBtnClick(GameObject obj)
    {
        // With no subscriber a click does nothing, and the third argument is always empty here.
        if (DelegateTest != null)
            DelegateTest(Index, obj, string.Empty);        
    }
}
