/*
 * Fills m_listMusicItemDataList from the stored server answer, then hands the list view two
 * callbacks, one for the row count and one that fills a row, so rows read the list when they are
 * drawn. Refresh redraws without rebuilding the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The new-release song list of the store home, built from the first-release entry (Store_type 0) of
/// SGT.API.NewStoreListReturn each time the panel is enabled. Songs not for sale are left out.
/// </summary>
public class TsUIOutGameStoreNewMusicListManager : MonoBehaviour
{
	public CUIListView m_listViewMusicList = null;

	List<TsMusicItemData> m_listMusicItemDataList = new List<TsMusicItemData>();

	void OnEnable()
	{
		SetMusicList_Server();

		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.Init();
	}

	public void Refresh()
	{
		m_listViewMusicList.Refresh();
	}

	void SetMusicList_Server()
	{
		m_listMusicItemDataList.Clear();

		// With no answer yet the list stays empty and the view gets zero rows.
		if (null == SGT.API.NewStoreListReturn || null == SGT.API.NewStoreListReturn.Data)
		{
			return;
		}

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

		foreach (main.newStoreListRetDataInfo cStoreList in SGT.API.NewStoreListReturn.Data.Values)
		{
			if (0 != cStoreList.Store_type)
			{
				continue;
			}

			foreach (main.newStoreListData cData in cStoreList.Store_list.Values)
			{
				MusicData cMusicData = cMusicTable.GetMusicData(cData.Music_idx);
				// A music index missing from the local table is skipped too.
				if (null == cMusicData || eGoodsBuyType.Default == cMusicData.goodsBuyType)
				{
					continue;
				}

				// The info may be null for the current language; the song is still added.
				MusicInfoData cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, cData.Music_idx);
				m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
			}
			// Any later Store_type 0 entries are ignored.
			break;
		}
	}

	void OnUpdateItem(int index, GameObject go)
	{
		// A row without a SetInfo receiver is passed over without error.
		go.SendMessage("SetInfo", m_listMusicItemDataList[index], SendMessageOptions.DontRequireReceiver);
	}

	int OnGetItemCount()
	{
		return m_listMusicItemDataList.Count;
	}
}
