using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Special tab: the special collections of the server's collection list with the parts the player
/// owns of each; a tapped entry opens the popup that exchanges its parts for rewards.
/// </summary>
public class TsUITabCollectionSpecial : MonoBehaviour, IMessageBase
{
	[SerializeField]
	private CUIListView m_listView;
	private bool m_init;
	private AssetLoader m_assetLoader = new AssetLoader();
	private List<TsDataSpecial> m_list = new List<TsDataSpecial>();

	private void OnEnable()
	{
		this.SetList();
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
	/// One entry for each special of main.getCollection; the owned parts and the time they were got
	/// come from the player's collection entry for the same song.
	/// </summary>
	private void SetList()
	{
		this.m_list.Clear();
		main.getCollectionReturn collection = SGT.API.GetCollectionDataReturn;
		if (collection == null || collection.Data == null)
		{
			return;
		}
		List<user.getUserCollectionRetDataInfo> mine = SGT.API.GetUserCollectionReturn.Data;
		foreach (main.getCollectionRetDataInfo info in collection.Data)
		{
			TsDataSpecial data = new TsDataSpecial();
			data.m_specialIdx = info.Idx;
			data.m_musicIdx = info.Music_idx;
			data.m_requirePartsCount = info.Piece_cnt;
			if (info.Item_list != null)
			{
				data.m_items = info.Item_list;
			}
			user.getUserCollectionRetDataInfo parts = (mine == null) ? null : mine.Find((user.getUserCollectionRetDataInfo x) => x.Music_idx == info.Music_idx);
			if (parts != null)
			{
				data.m_myPartsCount = parts.Value;
				data.m_getTime = parts.Get_time;
			}
			this.m_list.Add(data);
		}
	}

	private void OnUpdateItem(int index, GameObject go)
	{
		TsUIItemCollectionSpecial item = go.GetComponent<TsUIItemCollectionSpecial>();
		if (item == null)
		{
			return;
		}
		item.Index = index;
		item.OnMesssage = new Action<int, string, string>(this.OnItemMessage);
		item.AssetLoader = this.m_assetLoader;
		item.SetInfo(this.m_list[index]);
		MusicData musicData = TsUtil.GetMusicData(this.m_list[index].m_musicIdx);
		if (musicData != null)
		{
			this.m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_IMG, musicData.strCDNPath, new Action<string, Texture>(item.SetTexture), SGT.Global.ResourceLoadType);
			this.m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Special, musicData.strCDNPath, new Action<string, Texture>(item.SetTextureParts), SGT.Global.ResourceLoadType);
		}
	}

	private void OnItemMessage(int index, string value1, string value2)
	{
		if (index < 0 || index >= this.m_list.Count)
		{
			return;
		}
		SGT.UIOutGame.OpenPopup<TsDataSpecial>(TsUIOutGamePopupManager.eOutGamePopup.Collection_ExchangeParts, this.m_list[index], null, null, null);
	}

	/// <summary>
	/// The parts counts changed by an exchange or a purchase show again; a hidden tab rebuilds when shown.
	/// </summary>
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
