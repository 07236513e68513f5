/*
 * Keeps lists of music indexes grouped by tab, each tab a sub-table keyed by music index, so an
 * index appears at most once per tab. The data loads from SQLite by table name, from a byte blob
 * whose layout GetBytesTable writes and LoadBytesTable reads, or from the server keyed by tab
 * number. Getters load from the database on first use when nothing is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicListData {
	public int iMusicIndex;
}

public class MusicListTable : TsBaseTable {
	/// <summary>
	/// Tab names serve as sub-table keys through ToString, while the numeric values match the
	/// server map keys and the block positions in the byte loader; None is 0 and the others follow
	/// from 1.
	/// </summary>
	public enum eTab {
		None = 0,
		MusicList,
		FreeSong,
		RecentRelease,
		TopChart,
	}
	/// <summary>
	/// The outer key is a tab name; the inner dictionary records which music indexes that tab
	/// holds.
	/// </summary>
	private Dictionary<string, Dictionary<int, MusicListData>> m_dicMusicListTable = new Dictionary<string, Dictionary<int, MusicListData>>();
	
#region [Initialize & LoadTable & SaveTable]
	public MusicListTable() { 
		m_strFileName = "MusicList"; 
	}
	
	public override void Initialize () {
		m_dicMusicListTable.Clear();
	}
	
	public override bool IsLoadTable () {
		return (m_dicMusicListTable.Count > 0);
	}
	
	public override bool? LoadDBTable ( SQLiteQuery pTable, string strTableName ) {
		if ( pTable == null ) { return false; }
		
		Dictionary<int, MusicListData> dicMusicListData = new Dictionary<int, MusicListData>();
		while ( pTable.Step () ) {
			MusicListData cMusicListData = new MusicListData ();
			cMusicListData.iMusicIndex = GetIntFromSQL( eMusicListDataType.i_MusicIndex.ToString() );

			dicMusicListData[cMusicListData.iMusicIndex] = cMusicListData;
		}

		AddMusicListData( strTableName, dicMusicListData );

		return true;
	}
	
	public override bool? LoadBytesTable ( byte[] arrBytes ) {
		if ( arrBytes == null ) { return false; }
		if ( arrBytes.Length <= 0 ) { return false; }
		
		UnitySerializer Serializer = new UnitySerializer( arrBytes );
		m_dicMusicListTable.Clear();

		int iCount = Serializer.DeserializeInt();
		eTab eListTab = eTab.MusicList;

		// Numbering starts at 1 so the first block maps to MusicList, the second to FreeSong and
		// so on; None is never produced here. Names come only from position, because GetBytesTable
		// writes none.
		for( int i=1; i<=iCount; ++i ) {
			eListTab = (eTab)i;
			Dictionary<int, MusicListData> dicMusicListData = new Dictionary<int, MusicListData>();
			int iSubCount = Serializer.DeserializeInt();
			for( int j=0; j<iSubCount; ++j ) {
				MusicListData cMusicListData		= new MusicListData();
				cMusicListData.iMusicIndex			= Serializer.DeserializeInt();

				dicMusicListData[cMusicListData.iMusicIndex] = cMusicListData;
			}

			AddMusicListData( eListTab.ToString(), dicMusicListData );
		}
		
		return true;
	}
	
	public override byte[] GetBytesTable () {
		if ( m_dicMusicListTable.Count == 0 ) { LoadDB( m_strFileName ); }
		if ( m_dicMusicListTable.Count == 0 ) { return null; }

		
		UnitySerializer Serializer = new UnitySerializer();
		// Layout: tab count, then for each tab its entry count and the music indexes.
		Serializer.Serialize( m_dicMusicListTable.Count );		

		foreach ( KeyValuePair<string, Dictionary<int, MusicListData>> items in m_dicMusicListTable ) {
			Serializer.Serialize( items.Value.Count );		 
			
			foreach ( KeyValuePair<int, MusicListData> subItems in items.Value ) {
				{
					Serializer.Serialize( subItems.Value.iMusicIndex );		
				}
			}
		}
		
		return Serializer.ByteArray;
	}
	
	/// <summary>
	/// Walks every eTab value, None included, and builds a sub-table for each one whose number is a
	/// key in the server map; other keys are ignored. Null input returns false with the table
	/// unchanged; otherwise the table is cleared first.
	/// </summary>
	public bool LoadServerData ( Dictionary<short, main.getTabListRetDataInfo> _dicMusicListInfo ) {

		if ( _dicMusicListInfo == null ) {
			return false;
		}

		m_dicMusicListTable.Clear();
		
		short sKeyValue = -1;

		foreach ( eTab eMusicListTab in System.Enum.GetValues( typeof( eTab ) ) ) {
			sKeyValue = (short)eMusicListTab;

			if ( _dicMusicListInfo.ContainsKey( sKeyValue ) ) {
				Dictionary<int, MusicListData> dicMusicListData = new Dictionary<int, MusicListData>();
				for ( int i=0 ; i < _dicMusicListInfo[sKeyValue].Tab_list.Count; ++i ) {
					MusicListData cMusicListData	= new MusicListData();
					cMusicListData.iMusicIndex		= _dicMusicListInfo[sKeyValue].Tab_list[i].Music_idx;

					// A music index repeated within one tab's list collapses to a single entry.
					dicMusicListData[cMusicListData.iMusicIndex] = cMusicListData;
				}

				AddMusicListData( eMusicListTab.ToString(), dicMusicListData );
			}
		}

		SaveTable();
		
		return true;
	}

	private void SaveTable() {
    }

	#endregion
	
	#region [MusicListData GetFunction]
	
	public void AddMusicListData( string _strTableName, Dictionary<int, MusicListData> _dicMusicListData ) {
		m_dicMusicListTable[_strTableName] = _dicMusicListData;
	}
	
	/// <summary>
	/// Loads lazily, then logs an error and returns false when the tab has no sub-table.
	/// </summary>
	public bool GetMusicListData( eTab _eTab, out Dictionary<int, MusicListData> _dicMusicListData ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }
		
		if ( !m_dicMusicListTable.TryGetValue( _eTab.ToString(), out _dicMusicListData ) ) {
			Debug.LogError ( _eTab.ToString () + " is null" );
			return false;
		}
		return true;
	}
	
	public MusicListData GetMusicListData( int _iMusicIndex, string _strTableName = "" ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }
		
		Dictionary<int, MusicListData> dicMusicListData;
		if ( !m_dicMusicListTable.TryGetValue( _strTableName, out dicMusicListData ) ) {
			Debug.LogError ( _strTableName + " is null");
			return null;
		}
		
		if ( dicMusicListData.ContainsKey( _iMusicIndex ) ) {
			return dicMusicListData[_iMusicIndex];
		}
		else {
			return null;
		}
	}

	/// <summary>
	/// Checks only what is already loaded, without calling LoadDB, so before the first load it logs
	/// an error and returns false.
	/// </summary>
	public bool ContainsKey( eTab _eTab, int _iMusicIndex ) {
		Dictionary<int, MusicListData> dicMusicListData;
		if ( !m_dicMusicListTable.TryGetValue( _eTab.ToString(), out dicMusicListData ) ) {
			Debug.LogError ( m_strFileName + " is null" );
			return false;
		}

		return dicMusicListData.ContainsKey( _iMusicIndex );
	}

	/// <summary>
	/// Unlike the language lookup in MusicInfoTable there is no fallback tab: a missing tab or
	/// index logs an error and returns null.
	/// </summary>
	public MusicListData GetMusicListData( eTab _eTab, int _iMusicIndex ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }

		string strTableName = _eTab.ToString();
		Dictionary<int, MusicListData> dicMusicListData;
		if ( !m_dicMusicListTable.TryGetValue( strTableName, out dicMusicListData ) ) {
			Debug.LogError ( strTableName + " is null" );
			return null;
		}
		
		if ( !dicMusicListData.ContainsKey( _iMusicIndex ) ) {
			Debug.LogError ( "\"" + strTableName + "\" Table has not contains \t'" + _iMusicIndex + "' field" );
			return null;
		}
		else {
			return dicMusicListData[_iMusicIndex];
		}
	}
	
	#endregion
}
