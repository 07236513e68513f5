using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Edit My Songs panel of the out-game screen; TsUIOutGameManagerSGT shows and hides it as the
/// EditMySongs panel. It lists the songs whose files are on the device, each row deleting or
/// updating its song, beside the music-video part (TsUIOutGameEditBGAManager). The row events are
/// static, so they are attached only while the panel is enabled.
/// </summary>
public class TsUIOutGameEditMySongsManager : MonoBehaviour
{
	public CUIListView m_listViewMusicList;
	public TsUIOutGameEditBGAManager m_cTsUIOutGameEditBGAManager;

	List<TsMusicItemData> m_listMusicItemDataList = new List<TsMusicItemData>();

	void OnEnable()
	{
		TsUIEditMusicItemController.OnDeleteEvent += OnDeleteMusic;
		TsUIEditMusicItemController.OnUpdateEvent += OnUpdateMusic;

		InitMusicList();
	}

	void OnDisable()
	{
		TsUIEditMusicItemController.OnDeleteEvent -= OnDeleteMusic;
		TsUIEditMusicItemController.OnUpdateEvent -= OnUpdateMusic;
	}

	/// <summary>
	/// Rebuilt on every open and after each change, from the file flags of the music table.
	/// </summary>
	void InitMusicList()
	{
		m_listMusicItemDataList.Clear();

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		if (null != cMusicTable && null != cMusicInfoTable)
		{
			cMusicTable.CheckAllMusicFile();

			foreach (KeyValuePair<int, MusicData> kvpMusic in cMusicTable.DicMusicTable)
			{
				MusicData cMusicData = kvpMusic.Value;
				MusicInfoData cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, cMusicData.iMusicIndex);
				if (null != cMusicInfoData && cMusicData.bExistsMusicFile)
				{
					m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
				}
			}
		}

		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.Init();
		m_listViewMusicList.SetFocus(0);
	}

	void OnUpdateItem(int index, GameObject go)
	{
		go.GetComponent<TsUIEditMusicItemController>().SetInfo(m_listMusicItemDataList[index]);
	}

	int OnGetItemCount()
	{
		return m_listMusicItemDataList.Count;
	}

	/// <summary>
	/// After the delete confirm the song's files go and both tables forget them, so My Songs and
	/// the store offer the download again.
	/// </summary>
	void OnDeleteMusic(TsMusicItemData _cMusicItemData)
	{
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelDelete, _cMusicItemData.m_strTitle, () => {
			SGT.File.DeleteMusic(_cMusicItemData.m_strMusicName);

			SGT.Table.GetTable<MusicTable>().ConfirmMusicFile(_cMusicItemData.m_iMusicIndex, false);
			if (_cMusicItemData.m_bUseMovie)
			{
				SGT.Table.GetTable<MusicTable>().ConfirmBGAFile(_cMusicItemData.m_iMusicIndex, false);
			}
			SGT.Table.GetTable<UserMusicTable>().ConfirmHasMusicFile(_cMusicItemData.m_iMusicIndex, false);

			OnRefresh();
		}, null);
	}

	/// <summary>
	/// An older song version is downloaded again through the store's download popup.
	/// </summary>
	void OnUpdateMusic(TsMusicItemData _cMusicItemData)
	{
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Download, ref _cMusicItemData, OnRefresh, OnRefresh);
	}

	void OnRefresh()
	{
		InitMusicList();

		SGT.UIOutGame.Refresh_MySong();
	}
}
