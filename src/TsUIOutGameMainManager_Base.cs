/*
 * Holds the music list shared by the out-game menu screens, two static events that ask listeners
 * to show the main screen or the my-songs screen, and empty Refresh hooks for subclasses to
 * override. Subclasses fill the protected list in one of two ways. One reads every row of the
 * music table with its text in the current language. The other appends a fixed, hard-coded set of
 * entries. The event raisers are protected, so only subclasses can fire them, while any code can
 * subscribe.
 */
using UnityEngine;
using System.Collections.Generic;

public class TsUIOutGameMainManager_Base : MonoBehaviour
{
	/// <summary>
	/// Parameterless delegate types for the two screen-switch events. Handlers get no sender or
	/// argument, so they cannot tell which manager raised the event.
	/// </summary>
	public delegate void OnActiveMainDelegate();
	public delegate void OnActiveMySongsDelegate();
	
	/// <summary>
	/// The events are static, so one subscriber list is shared by every instance of every subclass.
	/// A raise from any manager reaches all handlers, and a static event keeps its handlers'
	/// targets referenced until they unsubscribe.
	/// </summary>
	public static event OnActiveMainDelegate OnActiveMainEvent;
	public static event OnActiveMySongsDelegate OnActiveMySongsEvent;

	/// <summary>
	/// Shared item list that both fill methods append to. Neither clears it first, so a caller that
	/// refills must call Clear beforehand, or entries are doubled on each refill.
	/// </summary>
	protected List<TsMusicItemData> m_listMusicItemDataList = new List<TsMusicItemData>();

	/// <summary>
	/// Raising is guarded because invoking an event with no subscribers would throw a
	/// NullReferenceException. With no handler attached, the call does nothing.
	/// </summary>
	protected void OnActiveMain()
	{
		if (OnActiveMainEvent != null)
		{
			OnActiveMainEvent();
		}
	}

	/// <summary>
	/// Same null guard as OnActiveMain, for the my-songs event.
	/// </summary>
	protected void OnActiveMySongs()
	{
		if (OnActiveMySongsEvent != null)
		{
			OnActiveMySongsEvent();
		}
	}

	/// <summary>
	/// No-op by default, so calling Refresh on a manager that does not override it has no effect.
	/// </summary>
	public virtual void Refresh()
	{
	}

	/// <summary>
	/// Also a no-op here. The Collection subclass overrides it to call Refresh on each tab
	/// component it found.
	/// </summary>
	public virtual void ForceRefresh()
	{
	}

	/// <summary>
	/// Builds one item per music table row, keyed by the row's dictionary key, pairing the row's
	/// MusicData with its MusicInfoData for the current language. Rows come out in the dictionary's
	/// enumeration order, so a screen that needs a specific order has to sort afterwards.
	/// </summary>
	protected void InitLocalMusicList()
	{
		MusicTable t_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable t_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

		AlbumTable t_AlbumTable = SGT.Table.GetTable<AlbumTable>();
		AlbumInfoTable t_AlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();

		// Debug.Assert only reports a failure and does not stop execution. A missing music table
		// would still throw when the loop below reads DicMusicTable.
		Debug.Assert(null != t_MusicTable);
		Debug.Assert(null != t_MusicInfoTable);
		Debug.Assert(null != t_AlbumTable);
		Debug.Assert(null != t_AlbumInfoTable);

		int t_iKey = 0;
		MusicData t_MusicData = null;
		MusicInfoData t_MusicInfoData = null;
		AlbumData t_AlbumData = null;
		AlbumInfoData t_AlbumInfoData = null;

		foreach (KeyValuePair<int, MusicData> t_kvp in t_MusicTable.DicMusicTable)
		{
			t_iKey = t_kvp.Key;
			t_MusicData = t_kvp.Value;
			// Text lookup uses SGT.Global.Language as read at this moment. Changing the language
			// later does not update items already built, until the list is rebuilt.
			t_MusicInfoData = t_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, t_iKey);
			t_AlbumData = t_AlbumTable.GetAlbumData(t_kvp.Value.iAlbumIndex);
			t_AlbumInfoData = t_AlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, t_MusicData.iAlbumIndex);

			// Appends exactly one item per table row. For example, a table of 30 rows added to an
			// empty list leaves Count at 30.
			m_listMusicItemDataList.Add(new TsMusicItemData(ref t_MusicData, ref t_MusicInfoData));
		}
	}
	
	/// <summary>
	/// Appends a fixed sequence of entries built directly from literal arguments, with no table
	/// lookups. t_index is pre-incremented, so the first entry gets 1, the second 2, and the first
	/// Music entry 3.
	/// </summary>
	protected void SetTempMusicList_Temp()
	{
		int t_index = 0;
		// The first two entries use the Event_1 and Login types, so they come before every Music
		// entry.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Event_1, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, string.Empty, string.Empty, string.Empty, 0, 0, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Login, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, string.Empty, string.Empty, string.Empty, 0, 0, 0));

		// Every entry in this run is Playable with the same trailing numeric triple 1, 3, 0, and
		// only the index, album key, title and artist differ.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "하루하루 (TS1)", "빅뱅", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0008", "쏘리쏘리 (TS1)", "수퍼주니어", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0000", "점핑 (TS1)", "카라", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0008", "넌 내게 반했어 (Normal) (12M)", "NoBrain", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "넌 내게 반했어 (Hard) (12M)", "NoBrain", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "Shine (Easy) (12M)", "R.P.G", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "Shine (Normal) (12M)", "R.P.G", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "들었다놨다 Normal (Normal) (12M)", "데이브레이크", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "들었다놨다 Normal (Hard) (12M)", "데이브레이크", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "YooHoo (Normal) (12M)", "-", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0007", "YooHoo (Hard) (12M)", "-", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "동네(easy) (12M)", "이브", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "동네(normal) (12M)", "이브", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "Can't you see (normal) (12M)", "이브", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0007", "Can't you see (hard) (12M)", "이브", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "미스터 (TS1)", "카라", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0008", "Dangdut (Pim)", "인도네시아", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "GiveItToMe (Tomo)", "시스타", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "GiveItToMe_Midi (Tomo)", "시스타", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "넌내게반했어 Easy (Tomo)", "NoBrain", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "하늘땅 별땅 (TS1)", "티아라", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "투나잇 (TS1)", "빅뱅", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0007", "Can't no body (TS1)", "2ne1", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0008", "츄 (TS1)", "FX", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "International (TS1)", "핏불", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++t_index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "붐붐붐 (TS1)", "걸스데이", 1, 3, 0));

		// From here the second argument is a literal restarting at 1 instead of t_index. Values 1
		// to 5 therefore repeat numbers given above, and anything that searches the list by that
		// value will stop at an earlier entry.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 1, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0008", "넌내게반했어", "노브레인(Lena)", 5, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 2, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0008", "R.P.G", "W & Wale(Lena)", 2, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 3, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0001", "별빛달빛", "Secret(Lena)", 2, 2, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 4, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "월광 (탭소닉 원곡)", "베토벤(Lena)", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 5, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0003", "월광 (탭소닉 원곡)", "베토벤(Lena)", 1, 3, 0));


		// These four entries use NeedGoods_CP with the last argument 25 and 0 before it, while the
		// first numeric rises from 4 to 7.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 1, TsMusicItemData.eButtonType.NeedGoods_CP, string.Empty, "album_0001", "Hot Issue", "BigBang", 4, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 2, TsMusicItemData.eButtonType.NeedGoods_CP, string.Empty, "album_0001", "바보", "BigBang", 5, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 3, TsMusicItemData.eButtonType.NeedGoods_CP, string.Empty, "album_0001", "But I Love U", "BigBang", 6, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 4, TsMusicItemData.eButtonType.NeedGoods_CP, string.Empty, "album_0001", "I Don't Understand", "BigBang", 7, 0, 25));

		// Six RequiredLevel entries that differ only in the second argument (1 to 6) and the first
		// numeric (4 to 9). Their texts are otherwise identical.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 1, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 4, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 2, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 5, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 3, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 6, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 4, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 7, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 5, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 8, 0, 25));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, 6, TsMusicItemData.eButtonType.RequiredLevel, string.Empty, "album_0002", "Radetzky March", "Andre Rieu(Locked_Character_4)", 9, 0, 25));
	}
}
