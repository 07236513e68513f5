/*
 * Fills the inherited m_listMusicItemDataList from the TopChart tab of the music list table each
 * time the object is enabled, then binds it to a CUIListView through item and count callbacks. The
 * sequence runs clear, fill, sort, wire callbacks, Init, and focus at index 0. Half a second
 * later, SetFocusSavedPosition moves focus to the entry whose music index matches the globally
 * saved item, then clears that saved item. Scroll-bar values are relayed to a static event, and a
 * coroutine holds m_bBlockDrag true for one second. OnDisable cancels any pending Invoke and any
 * running coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameMainManager_All : TsUIOutGameMainManager_Base
{
	/// <summary>
	/// InitListView sets its callbacks; OnUpdateItem and OnGetItemCount feed it from
	/// m_listMusicItemDataList.
	/// </summary>
	public CUIListView m_listViewMusicList;
	public UIPanel m_panelScrollView;             // 우측 스크롤뷰 Ui Panel component
	public Transform m_trTweenPosition;           // 스크롤에서 ScrollList 하위  TweenPosition을 가진 오브젝트      

	/// <summary>
	/// True only while BlockCheckDragging waits out its one second; if StopAllCoroutines runs
	/// during that wait, it stays true.
	/// </summary>
	private bool m_bBlockDrag = false;            // 드래그 콤포넌트 블록
	public float m_fMaxTweenPosition = 400.0f;	  // 스크롤 바의 포지션값 어느정도 스크롤 되었는지..			

	/// <summary>
	/// 스크롤 바의 값이 변경되었을 때 호출하는 델리게이트
	/// </summary>
	/// <param name="_fValue"></param>
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	/// <summary>
	/// Being static, the event is shared by every instance: each subscriber receives values from
	/// whichever instance calls OnValueChangeScrollBar, and stays referenced until it unsubscribes.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	void Start()
	{
	}	

	void OnEnable()
	{
		// Initialize rebuilds the whole list and re-initialises the list view on every enable, not
		// just the first.
		AddEvent();
		Initialize();
	}

	void OnDisable()
	{
		RemoveEvent();
		// CancelInvoke drops a pending SetFocusSavedPosition if the object is disabled within 0.5
		// seconds of enabling, so the saved item is then neither focused nor cleared.
		CancelInvoke();
		// Stopping BlockCheckDragging mid-wait skips its final step, so m_bBlockDrag keeps
		// whatever value it had.
		StopAllCoroutines();
	}

	private void AddEvent()
	{
	}

	private void RemoveEvent()
	{
	}

	private void Initialize()
	{
		SetMusicList();
	}

	private void SetMusicList()
	{
		// The fill step only appends, so without this Clear each enable would add a further copy
		// of every entry.
		m_listMusicItemDataList.Clear();

		SetMusicList_All();
		// Custom Sort
		ExcuteCustomSort();

		// Must follow the fill and sort, because the view reads item count and items from the
		// finished list.
		InitListView();

		// Invoke finds the method by name, so renaming SetFocusSavedPosition means this string
		// must change too. The call lands 0.5 seconds after InitListView focused index 0, so a
		// saved item overrides that first focus.
		Invoke("SetFocusSavedPosition", 0.5f);
	}

	/// <summary>
	/// For each TopChart entry, looks up the music row by its iMusicIndex, the localized info row
	/// for SGT.Global.Language and that index, and the album rows for the music's iAlbumIndex, then
	/// appends an item built from the music and info rows.
	/// </summary>
	protected void SetMusicList_All()
	{
		int iMusicListIndex_temp = 1000;

		MusicTable cTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		AlbumTable cAlbumTable = SGT.Table.GetTable<AlbumTable>();
		AlbumInfoTable cAlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
		MusicListTable cMusicListTable = SGT.Table.GetTable<MusicListTable>();

		// Debug.Assert only reports a failed check; it does not stop execution, so a missing table
		// still fails at its first use below.
		Debug.Assert(null != cTable);
		Debug.Assert(null != cInfoTable);
		Debug.Assert(null != cAlbumTable);
		Debug.Assert(null != cAlbumInfoTable);
		Debug.Assert(null != cMusicListTable);

		int iMusicIndex_temp;
		MusicData cMusicData_temp;
		MusicInfoData cMusicInfoData_temp;
		AlbumData cAlbumData_temp;
		AlbumInfoData cAlbumInfoData_temp;

		Dictionary<int, MusicListData> dicMusicListData;
		// A false return is only logged, and execution still reaches the loop with whatever the
		// out argument was set to.
		if (cMusicListTable.GetMusicListData(MusicListTable.eTab.TopChart, out dicMusicListData) == false)
		{
			Debug.LogError("dicMusicListData is null");
		}

		// Items are appended in the dictionary's enumeration order, which .NET does not define as
		// key order; any ordering has to come from the sort step.
		foreach (KeyValuePair<int, MusicListData> kpValue in dicMusicListData)
		{
			iMusicIndex_temp = kpValue.Value.iMusicIndex;
			cMusicData_temp = cTable.GetMusicData(iMusicIndex_temp);
			cMusicInfoData_temp = cInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex_temp);
			cAlbumData_temp = cAlbumTable.GetAlbumData(cMusicData_temp.iAlbumIndex);
			cAlbumInfoData_temp = cAlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, cMusicData_temp.iAlbumIndex);			

			// Each item is built from the music row and its localized info row for the current
			// language.
			m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData_temp, ref cMusicInfoData_temp));
		}
	}

	/// <summary>
	/// Appends a fixed set of 76 entries without clearing first. The pre-increment gives them
	/// indexes 1 to 76 in listing order, so the first gets 1 and the fifth gets 5. Every entry is
	/// Music and Playable, with an empty string, an album art key, a title, an artist and the
	/// values 1, 3, 0.
	/// </summary>
	protected void SetTempMusicList_All()
	{
		int iMusicIndex_temp = 0;

		// Because iMusicIndex_temp starts at 0 and is incremented before use, this first entry
		// gets index 1.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Miles", "Electronic Boutique", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Sphazer", "Access", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Eternal Fantasy", "Xeon", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Lover", "NDLee", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Rock around", "billhaley", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "ABC", "jackson5", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Closer", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Eternal Memory", "M2U", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "DiViNE SERVICE", "Electronic Boutique", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Get out", "NDLee", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Ladymade Star", "ESTi", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Here in the Moment", "Ruby Tuesday", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "international", "Pitbull", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "My Alias", "Dayz", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Your Own Miracle", "Ruby Tuesday", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Dual Strikers", "7Sequence", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Lovely Hands", "Planetboom", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "sO mUCH iN LUV", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Hamsin", "Makou", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Super Sonic", "Planetboom", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "whiteblue", "Zts", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Feel", "DJ Mocha", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Ventilator", "Cycle75", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "D2", "First Aid", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Seeker", "M2U", 1, 3, 0));

		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Super Sonic (Mr. Funky Tap Remix)", "Mr. Funky", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Ready Now", "Ruby Tuesday", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Phoenix Virus", "M2U", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Air wave", "Rex", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Canon (Rock ver.)", "Funtwo", 1, 3, 0));

		// From here the album art key differs from the earlier entries and varies per line, while
		// the index keeps counting up from 31.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "하루하루", "빅뱅", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "미스터", "카라", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "A", "레인보우", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "Chu", "FX", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "쏘리쏘리", "수퍼주니어", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "투나잇", "빅뱅", 1, 3, 0));

		// The remaining 40 entries share one art key, and a title listed in two difficulties
		// becomes two items with separate indexes.
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Honey Honey (Normal)", "Eve", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "sO mUCH iN LUV (Normal)", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Cosmic Fantastic Lovesong (Normal)", "DINY", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Bye Bye Love (Normal)", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Dancing Queen (Hard)", "Tyra", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Canon Rock (Normal)", "Lfender", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Rhythm (Normal)", "Rb.Duke", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Can Can (Hard)", "Lfender", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Streetlight (Hard)", "Nauts", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Honey Honey (Hard)", "Eve", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Up Down (Hard)", "Daybreak", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "sO mUCH iN LUV (Hard)", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Cosmic Fantastic Lovesong (Hard)", "DINY", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Canon Rock (Hard)", "Lfender", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Rhythm (Hard)", "Rb.Duke", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Bye Bye Love (Hard)", "3rd Coast", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Can Can (Crazy)", "Lfender", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Dancing Queen (Normal)", "Tyra", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Streetlight (Normal)", "Nauts", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Up Down (Normal)", "Daybreak", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony From The Rock World (Hard)", "A-tracks", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony From The Rock World (Crazy)", "A-tracks", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "SunsetRider (Hard)", "Nauts", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "SunsetRider (Crazy)", "Nauts", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "IKARUS (Hard)", "NieN", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "IKARUS (Crazy)", "NieN", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Get On Top (Normal)", "Planetboom", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Get On Top (Hard)", "Planetboom", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony No.40 (Mozart) (Normal)", "A-Tracks", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony No.40 (Mozart) (Hard)", "A-Tracks", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Miles (Normal)", "Electronic Boutique", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Miles (Hard)", "Electronic Boutique", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "HoneySummer (Normal)", "NSYoonG", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "HoneySummer (Hard)", "NSYoonG", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Stay With Me (Normal)", "Ruby Tuesday", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Stay With Me (Hard)", "Ruby Tuesday", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Starlight Moonlight (Normal)", "Secret", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Starlight Moonlight (Hard)", "Secret", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "YooHoo (Normal)", "Secret", 1, 3, 0));
		m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex_temp, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "YooHoo (Hard)", "Secret", 1, 3, 0));
	}	

	private void ExcuteCustomSort()
	{
	}

	/// <summary>
	/// List.Sort with a Comparison is not stable, so items the comparison treats as equal may
	/// change order; a null comparison throws ArgumentNullException.
	/// </summary>
	private void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
	{
		if (m_listMusicItemDataList != null)
		{
			m_listMusicItemDataList.Sort(_onCustomSort);
		}
	}

	private void RefreshListView()
	{
		// Re-renders the view from the current list, using the same callbacks set in InitListView.
		TsUtil.Assert(null != m_listMusicItemDataList, "m_listMusicItemDataList is null");
		m_listViewMusicList.Refresh();
	}

	// 저장된 포지션으로 화면 포커스 이동
	private void SetFocusSavedPosition()
	{
		// With nothing saved, focus stays at index 0, where InitListView placed it.
		if (SGT.Global.MusicItemData == null)
		{
			return;
		}

		// 저장된 인덱스값으로 리스트 변경
		// 일단은 MusiIndex 가 중복되서 비교하는게 MusiIndex 값 밖에 없음..
		TsMusicItemData TData = SGT.Global.MusicItemData;

       
		// Stays 0 when nothing matches, and the first match wins when music indexes repeat. For
		// example, a saved index found at positions 12 and 40 focuses 12, and an index not in the
		// list focuses 0.
		int iConnectMusic = 0;
		for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			if (m_listMusicItemDataList[i].m_iMusicIndex == TData.m_iMusicIndex)
			{
				iConnectMusic = i;
				break;
			}
		}

		// Focus.
		m_listViewMusicList.SetFocus(iConnectMusic, null);

		// 저장된 포지션 초기화
        SGT.Global.MusicItemData = null;
	}

	/// <summary>
	/// List View Init
	/// </summary>
	public void InitListView()
	{
		// Plain assignment replaces any earlier delegate, so repeated enables never stack
		// handlers, and the callbacks are in place before Init and SetFocus run.
		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

		m_listViewMusicList.Init();
		m_listViewMusicList.SetFocus(0, null);
	}

    /// <summary>
    /// Callback function of update item.
    /// </summary>
    /// <param name="index"> create index </param>
    /// <param name="go"> create gameObject </param>
    public void OnUpdateItem(int index, GameObject go)
	{
		// Returning early leaves the pooled item showing its previous content; an index at or
		// beyond Count would throw in the lookup below.
		if (m_listMusicItemDataList == null)
		{
			return;
		}

		// Items without a TsUIMusicItemController are skipped silently rather than failing.
		TsUIMusicItemController cUIMusicItemController = go.GetComponent<TsUIMusicItemController>();

		if (null != cUIMusicItemController)
		{
			cUIMusicItemController.SetInfo(m_listMusicItemDataList[index]);
		}
	}

	/// <summary>
	/// Callback function of get item count.
	/// </summary>
	/// <returns> item cnt </returns>
	public int OnGetItemCount()
	{
		// A null list reports zero items, so the view shows an empty list instead of throwing.
		if (m_listMusicItemDataList == null)
		{
			return 0;
		}

		return m_listMusicItemDataList.Count;
	}

	/// <summary>
	/// Get scroll drag status.
	/// </summary>
	/// <param name="_iIndex"></param>
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

	/// <summary>
	/// Search musicItemData list [select index] in character list
	/// </summary>
	/// <param name="_eCharacter">search Character</param>
	private int GetFirstIndexByCharacter(eCharacter _eCharacter)
	{
		// Starts at 0, so a character with no entries returns 0, the same as a match at the first
		// position. For example, if the first matching entry is at position 7 the result is 7, and
		// with no match it is 0.
		int iFirstIndex = 0;

		for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			if (_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
			{
				iFirstIndex = i;
				break;
			}
		}

		return iFirstIndex;
	}

	/// <summary>
	/// Scroll bar scroll.
	/// </summary>
	/// <param name="_fValue">Scroll bar scroll value</param>
	public void OnValueChangeScrollBar(float _fValue)
	{
		// An event with no subscribers is null, and invoking it would throw
		// NullReferenceException, hence the check.
		if (OnValueChangeScrollBarEvent != null)
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}

	/// <summary>
	/// Button Click Event
	/// [side_list] music list button event
	/// [right_top] z~a order sort button event
	/// </summary>
	/// <param name="_eCharacter">click character</param>
	private void OnSetFocusByCharacter(eCharacter _eCharacter)
	{
		Debug.Assert(null != m_listViewMusicList);

		// A linear scan over the whole list, so the cost grows with the number of entries.
		int iFirstIndex = GetFirstIndexByCharacter(_eCharacter);
		// Focus goes to the first match, or to index 0 when nothing matches.
		m_listViewMusicList.SetFocus(iFirstIndex, null);
	}

	/// <summary>
	/// Enable drag component after deley time
	/// </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator BlockCheckDragging()
	{
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the flag stays true until
		// time resumes.
		m_bBlockDrag = true;
		yield return new WaitForSeconds(1.0f);
		m_bBlockDrag = false;
	}
}	// end of class TsUIOutGameMainManager_All
