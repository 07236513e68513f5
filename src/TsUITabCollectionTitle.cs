/*
 * Lists the titles the player owns and lets a tap make one the title in use. OnEnable rebuilds
 * m_list and the list view pulls each row by index through OnUpdateItem. A tap goes through
 * OnItemMessage, which stores the chosen index in m_iSelectTitleIdx and sends the update. The
 * reply writes that index into the user info table and refreshes this list and the song screen. An
 * error offers a retry that resends the same stored index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Title tab: the titles the player owns (user.userTitleList) with their names from TitleListTable;
/// a tapped title becomes the one in use through the server.
/// </summary>
public class TsUITabCollectionTitle : MonoBehaviour, IMessageBase
{
	[SerializeField]
	private CUIListView m_listView;
	private bool m_init;
	private AssetLoader m_assetLoader = new AssetLoader();
	private List<TitleListData> m_list = new List<TitleListData>();
	/// <summary>
	/// Stays -1 until a title is tapped. The retry path rereads it, so it must hold the last
	/// requested title.
	/// </summary>
	private int m_iSelectTitleIdx = -1;

	private void OnEnable()
	{
		// Runs before Init and Refresh so the item count already matches the current owned titles.
		this.SetList();
		// The callbacks are wired and Init runs only on the first enable; later enables only
		// rebuild the data and refresh.
		if (!this.m_init)
		{
			this.m_listView.OnUpdateItem = new Action<int, GameObject>(this.OnUpdateItem);
			this.m_listView.OnGetItemCount = () => this.m_list.Count;
			this.m_listView.Init();
			this.m_init = true;
		}
		this.m_listView.Refresh();
	}

	/// <summary>
	/// Owned titles missing from the title table are left out.
	/// </summary>
	private void SetList()
	{
		this.m_list.Clear();
		TitleListTable table = SGT.Table.GetTable<TitleListTable>();
		user.userTitleListReturn owned = SGT.API.UserTitleListReturn;
		if (table == null || owned == null || owned.Data == null || owned.Data.Title == null)
		{
			return;
		}
		foreach (int titleIdx in owned.Data.Title)
		{
			TitleListData data = table.GetTitleListData(titleIdx);
			if (data != null)
			{
				this.m_list.Add(data);
			}
		}
	}

	private void OnUpdateItem(int index, GameObject go)
	{
		TsUIItemCollectionTitle item = go.GetComponent<TsUIItemCollectionTitle>();
		if (item == null)
		{
			return;
		}
		item.Index = index;
		item.OnMesssage = new Action<int, string, string>(this.OnItemMessage);
		item.AssetLoader = this.m_assetLoader;
		item.SetInfo(this.m_list[index]);
	}

	/// <summary>
	/// Tapping the title already in use does nothing.
	/// </summary>
	private void OnItemMessage(int index, string value1, string value2)
	{
		UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (index < 0 || index >= this.m_list.Count || userInfoTable == null || userInfoTable.GetTitleIndex() == this.m_list[index].iIndex)
		{
			return;
		}
		this.m_iSelectTitleIdx = this.m_list[index].iIndex;
		this.ReqUpdateUserTitle();
	}

	private void ReqUpdateUserTitle()
	{
		// When offline, a message is shown and nothing is sent, so the waiting indicator is never
		// turned on.
		if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_5000019);
			return;
		}
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqUpdateUserTitle(this.m_iSelectTitleIdx, new Action<user.updateUserTitleReturn>(this.OnRecvUpdateUserTitle), new Action<common.errorRetCode, bool>(this.OnErrorUpdateUserTitle), true);
	}

	/// <summary>
	/// The answer carries no title, so the requested one is kept.
	/// </summary>
	private void OnRecvUpdateUserTitle(user.updateUserTitleReturn response)
	{
		SGT.UIMain.ActivateWaiting(false);
		UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (userInfoTable != null)
		{
			userInfoTable.UpdateTitle_Server(this.m_iSelectTitleIdx);
		}
		this.m_listView.Refresh();
		SGT.UIOutGame.Refresh_MySong();
	}

	private void OnErrorUpdateUserTitle(common.errorRetCode errCode, bool isPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		// Retry calls ReqUpdateUserTitle again, which resends the m_iSelectTitleIdx kept from the
		// tap.
		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, new Action(this.ReqUpdateUserTitle));
	}

	public void Refresh()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		this.SetList();
		this.m_listView.Refresh();
	}
}
