/*
 * Shared base for store tabs. Three static events let any tab ask the enabled store manager to
 * show its home tab or close the store, or ask whether a package detail popup is open. A
 * per-instance callback carries string messages up to the manager. Subclasses keep a list of music
 * items built from the music tables and override the two empty Refresh hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TsUIOutGameStoreManager_Base : MonoBehaviour
{
	public delegate void OnActiveStoreHomeDelegate();
	public static event OnActiveStoreHomeDelegate OnActiveStoreHomeEvent;

	public delegate void OnForceCloseStoreDelegate();
	public static event OnForceCloseStoreDelegate OnForceCloseStoreEvent;

	public delegate bool OnIsActivePackageDetailPopupDelegate();
	public static event OnIsActivePackageDetailPopupDelegate OnIsActivePackageDetailPopupEvent;
	
    // 서브 탭에서 베이스로 전달하는 메시지
    public System.Action   <string>     OnMessageRefresh   { get; set; }

	/// <summary>
	/// The helpers below and the subclasses fill this list. Items are only appended, so a caller
	/// that wants a rebuild must clear the list first.
	/// </summary>
	protected List<TsMusicItemData> m_listStoreMusicItemDataList    = new List<TsMusicItemData>();

	protected void OnActiveStoreHome()
	{
		if (null != OnActiveStoreHomeEvent)
		{
			OnActiveStoreHomeEvent();
		}
	}
	
	protected void OnForceCloseStore()
	{
		if (null != OnForceCloseStoreEvent)
		{
			OnForceCloseStoreEvent();
		}
	}

	protected bool IsActivePackageDetailPopup()
	{
		// With several subscribers, a delegate call returns only the last handler's result. With
		// none, this method answers false.
		if (null != OnIsActivePackageDetailPopupEvent)
		{
			return OnIsActivePackageDetailPopupEvent();
		}
		return false;
	}

	protected void InitLocalMusicList()
	{
		MusicTable		cMusicTable			= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable	cMusicInfoTable		= SGT.Table.GetTable<MusicInfoTable>();

		AlbumTable		cAlbumTable			= SGT.Table.GetTable<AlbumTable>();
		AlbumInfoTable	cAlbumInfoTable		= SGT.Table.GetTable<AlbumInfoTable>();

		Debug.Assert (null != cMusicTable);
		Debug.Assert (null != cMusicInfoTable);
		
		Debug.Assert (null != cAlbumTable);
		Debug.Assert (null != cAlbumInfoTable);

		int				iMusicIndex			= 0;
		MusicData		cMusicData			= null;
		MusicInfoData	cMusicInfoData		= null;

		AlbumData		cAlbumData			= null;
		AlbumInfoData	cAlbumInfoData		= null;

		// Builds one item per music table entry, paired with that music's info in the current
		// language. Order follows the dictionary's enumeration.
		foreach(KeyValuePair<int, MusicData> element in cMusicTable.DicMusicTable)
		{
			iMusicIndex		= element.Key;
			cMusicData		= element.Value;
			cMusicInfoData	= cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

			cAlbumData		= cAlbumTable.GetAlbumData(element.Value.iAlbumIndex);
			cAlbumInfoData  = cAlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, cMusicData.iAlbumIndex);

			m_listStoreMusicItemDataList.Add(new TsMusicItemData (ref cMusicData, ref cMusicInfoData));
		}	
	}

	protected void SetTempMusicList_Temp()
	{
		// The pre-increment gives the single sample item index 1.
		int i = 0;
		m_listStoreMusicItemDataList.Add(new TsMusicItemData (TsMusicItemData.eType.Music, ++i, TsMusicItemData.eButtonType.Free, string.Empty, "album_0005", "하루하루 (TS1)", "빅뱅", 1, 3, 0));
	}
	
	public virtual void Refresh (ref TsMusicItemData _cMusicItemData)
	{
		
	}

    public virtual void Refresh()
    {
    }
}
