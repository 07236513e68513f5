/*
 * Stores music metadata grouped into named sub-tables, each mapping a music index to its record. A
 * sub-table is named after a language such as EN or KO, or after the SQL table name when it is
 * loaded from the database. Data comes from SQLite, a serialized byte blob or the server, and the
 * byte layout written by GetBytesTable is the one LoadBytesTable reads back. Getters load from the
 * database on first use when nothing is loaded, and the language lookup falls back to the EN
 * sub-table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Metadata for one music entry within one sub-table, keyed there by iMusicIndex.
/// </summary>
public class MusicInfoData {
	public int iMusicIndex;
	public string strMusicTitle;
	public string strArtist;
	public string strSongWriter;
	public string strLyricist;
	public string strMusicDescription;
}

public class MusicInfoTable : TsBaseTable {
	/// <summary>
	/// The outer key is a sub-table name and the inner key a music index. IsLoadTable tests only
	/// the outer count, so a single stored sub-table, even an empty one, makes the whole table
	/// count as loaded.
	/// </summary>
	private Dictionary<string, Dictionary<int, MusicInfoData>> m_dicMusicInfoTable = new Dictionary<string, Dictionary<int, MusicInfoData>>();
	
#region [Initialize & LoadTable & SaveTable]
	
	public MusicInfoTable() { 
		m_strFileName = "MusicInfo"; 
	}
	
	public override void Initialize () {
		m_dicMusicInfoTable.Clear();
	}
	
	public override bool IsLoadTable () {
		return (m_dicMusicInfoTable.Count > 0);
	}
	
	/// <summary>
	/// Each call builds one sub-table from every row of the query and stores it under strTableName,
	/// replacing any earlier sub-table of that name; a repeated music index keeps the last row
	/// read.
	/// </summary>
	public override bool? LoadDBTable ( SQLiteQuery pTable, string strTableName ) {
		if ( pTable == null ) { return false; }
		
		Dictionary<int, MusicInfoData> dicMusicInfoData = new Dictionary<int, MusicInfoData>();
		while ( pTable.Step () ) {
			MusicInfoData cMusicInfoData = new MusicInfoData ();
			cMusicInfoData.iMusicIndex			= GetIntFromSQL( eMusicInfoDataType.i_MusicIndex.ToString() );
			cMusicInfoData.strMusicTitle		= GetStrFromSQL( eMusicInfoDataType.s_MusicTitle.ToString() );
			cMusicInfoData.strArtist			= GetStrFromSQL( eMusicInfoDataType.s_Artist.ToString() );
			cMusicInfoData.strSongWriter		= GetStrFromSQL( eMusicInfoDataType.s_SongWriter.ToString() );
			cMusicInfoData.strLyricist			= GetStrFromSQL( eMusicInfoDataType.s_Lyricist.ToString() );
            cMusicInfoData.strMusicDescription  = GetStrFromSQL( eMusicInfoDataType.s_MusicDescription.ToString() );

			dicMusicInfoData[cMusicInfoData.iMusicIndex] = cMusicInfoData;
		}

		AddMusicInfoData( strTableName, dicMusicInfoData );

		return true;
	}
	
	public override bool? LoadBytesTable ( byte[] arrBytes ) {
		if ( arrBytes == null ) { return false; }
		if ( arrBytes.Length <= 0 ) { return false; }
		
		UnitySerializer Serializer = new UnitySerializer( arrBytes );
		m_dicMusicInfoTable.Clear();

		// The blob carries no sub-table names: block i is stored under the name of eLanguage value
		// i, so names come only from position.
		int iCount = Serializer.DeserializeInt();
		eLanguage eLang = eLanguage.None;

		for( int i=0; i<iCount; ++i ) {
			eLang = (eLanguage)i;
			Dictionary<int, MusicInfoData> dicMusicInfoData = new Dictionary<int, MusicInfoData>();
			int iSubCount = Serializer.DeserializeInt();
			for( int j=0; j<iSubCount; ++j ) {
				MusicInfoData cMusicInfoData	= new MusicInfoData();
				cMusicInfoData.iMusicIndex			= Serializer.DeserializeInt();
				cMusicInfoData.strMusicTitle		= Serializer.DeserializeString();
				cMusicInfoData.strArtist			= Serializer.DeserializeString();
				cMusicInfoData.strSongWriter		= Serializer.DeserializeString();
				cMusicInfoData.strLyricist			= Serializer.DeserializeString();
				cMusicInfoData.strMusicDescription  = Serializer.DeserializeString();

				dicMusicInfoData[cMusicInfoData.iMusicIndex] = cMusicInfoData;
			}

			AddMusicInfoData( eLang.ToString(), dicMusicInfoData );
		}
		
		return true;
	}
	
	public override byte[] GetBytesTable () {
		if ( m_dicMusicInfoTable.Count == 0 ) { LoadDB( m_strFileName ); }
		if ( m_dicMusicInfoTable.Count == 0 ) { return null; }

		
		UnitySerializer Serializer = new UnitySerializer();
		// Layout: sub-table count, then for each sub-table its entry count followed by each
		// entry's index and five strings, in the order LoadBytesTable reads them.
		Serializer.Serialize( m_dicMusicInfoTable.Count );		

		foreach ( KeyValuePair<string, Dictionary<int, MusicInfoData>> items in m_dicMusicInfoTable ) {
			Serializer.Serialize( items.Value.Count );		 
			
			foreach ( KeyValuePair<int, MusicInfoData> subItems in items.Value ) {
				{
					Serializer.Serialize( subItems.Value.iMusicIndex );		
					Serializer.Serialize( subItems.Value.strMusicTitle );		
					Serializer.Serialize( subItems.Value.strArtist );			
					Serializer.Serialize( subItems.Value.strSongWriter );		
					Serializer.Serialize( subItems.Value.strLyricist );			
					Serializer.Serialize( subItems.Value.strMusicDescription );
				}
			}
		}
		
		return Serializer.ByteArray;
	}
	
	/// <summary>
	/// Null input returns false and leaves the table unchanged. Otherwise the table is cleared
	/// first, so afterwards only the EN and KO sub-tables exist.
	/// </summary>
	public bool LoadServerData ( Dictionary<int, music.getMusicInfoListRetDataInfo> _dicMusicInfo ) {

		if ( _dicMusicInfo == null ) {
			return false;
		}

		m_dicMusicInfoTable.Clear();

        Dictionary<int, MusicInfoData> dicMusicInfoDataEN = new Dictionary<int, MusicInfoData>();
        Dictionary<int, MusicInfoData> dicMusicInfoDataKO = new Dictionary<int, MusicInfoData>();

		// The lowercase forms match the per-language keys in the server data; upper-casing them
		// again when storing yields the eLanguage names that the lookups build with ToString.
		string strLanguageKeyEN = ( eLanguage.EN.ToString() ).ToLower();
		string strLanguageKeyKO = ( eLanguage.KO.ToString() ).ToLower();

        foreach ( KeyValuePair<int, music.getMusicInfoListRetDataInfo> kvp in _dicMusicInfo ) {

            // A missing language is only logged and skipped for that entry, so the EN and KO
            // sub-tables can hold different sets of indexes.
            if ( kvp.Value.Language.ContainsKey( strLanguageKeyEN ) ) {
                MusicInfoData cMusicInfoData = new MusicInfoData();
                // The stored index comes from the per-language record; the outer map key is used
                // only in the warning text.
                cMusicInfoData.iMusicIndex          = (int)kvp.Value.Language[strLanguageKeyEN].Music_idx;
                cMusicInfoData.strMusicTitle        = kvp.Value.Language[strLanguageKeyEN].Music_title;
                cMusicInfoData.strArtist            = kvp.Value.Language[strLanguageKeyEN].Artist;
                cMusicInfoData.strSongWriter        = kvp.Value.Language[strLanguageKeyEN].Songwriter;
                cMusicInfoData.strLyricist          = kvp.Value.Language[strLanguageKeyEN].Lyricist;
                cMusicInfoData.strMusicDescription  = kvp.Value.Language[strLanguageKeyEN].Description;

			    dicMusicInfoDataEN[cMusicInfoData.iMusicIndex] = cMusicInfoData;
            }
            else {
                Debug.LogWarningFormat( "[MusicIndex] {0}: Has not ContainsKey ({1})", kvp.Key, strLanguageKeyEN );
            }

			if( kvp.Value.Language.ContainsKey( strLanguageKeyKO ) ) {
				MusicInfoData cMusicInfoData = new MusicInfoData();
				cMusicInfoData.iMusicIndex = (int)kvp.Value.Language[strLanguageKeyKO].Music_idx;
				cMusicInfoData.strMusicTitle = kvp.Value.Language[strLanguageKeyKO].Music_title;
				cMusicInfoData.strArtist = kvp.Value.Language[strLanguageKeyKO].Artist;
				cMusicInfoData.strSongWriter = kvp.Value.Language[strLanguageKeyKO].Songwriter;
				cMusicInfoData.strLyricist = kvp.Value.Language[strLanguageKeyKO].Lyricist;
				cMusicInfoData.strMusicDescription = kvp.Value.Language[strLanguageKeyKO].Description;

				dicMusicInfoDataKO[cMusicInfoData.iMusicIndex] = cMusicInfoData;
			}
			else {
				Debug.LogWarningFormat( "[MusicIndex] {0}: Has not ContainsKey ({1})", kvp.Key, strLanguageKeyKO );
			}
		}

		//!< [CHARTING_TABLE_RESTRUCTURING] 음악 테이블이 통합되었으므로 테이블 구분없이 언어설정에 따른 한정자만 붙여줌
        AddMusicInfoData( strLanguageKeyEN.ToUpper(), dicMusicInfoDataEN );
		AddMusicInfoData( strLanguageKeyKO.ToUpper(), dicMusicInfoDataKO );
        
		SaveTable();

		return true;
	}

	private void SaveTable() {
		SGT.Data.SaveTable_PlayerPrefs( TsDataManagerSGT.eKey.Key_MusicInfoTable );
    }

	#endregion

	#region [MusicInfoData GetFunction]
	
	/// <summary>
	/// Stores the given dictionary reference under the name, replacing any sub-table already held
	/// under it.
	/// </summary>
	public void AddMusicInfoData( string _strTableName, Dictionary<int, MusicInfoData> _dicMusicInfoData ) {
		m_dicMusicInfoTable[_strTableName] = _dicMusicInfoData;
	}
	
	/// <summary>
	/// Loads from the database if nothing is loaded yet, then logs an error and returns false when
	/// the named sub-table is missing.
	/// </summary>
	public bool GetMusicInfoData( string _strTableName, out Dictionary<int, MusicInfoData> _dicMusicInfoData ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }
		
		if ( !m_dicMusicInfoTable.TryGetValue( _strTableName, out _dicMusicInfoData ) ) {
			Debug.LogError ( _strTableName + " is null" );
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns null both when the sub-table is missing, with an error log, and when the index is
	/// absent, without one.
	/// </summary>
	public MusicInfoData GetMusicInfoData( int _iMusicIndex, string _strTableName = "" ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }
		
		Dictionary<int, MusicInfoData> dicMusicInfoData;
		if ( !m_dicMusicInfoTable.TryGetValue( _strTableName, out dicMusicInfoData ) ) {
			Debug.LogError ( _strTableName + " is null");
			return null;
		}
		
		if ( dicMusicInfoData.ContainsKey( _iMusicIndex ) ) {
			return dicMusicInfoData[_iMusicIndex];
		}
		else {
			return null;
		}
	}

	/// <summary>
	/// Does not call LoadDB first, so before any load it logs an error and returns false. The log
	/// names the file, not the language.
	/// </summary>
	public bool ContainsKey( eLanguage _eLanguage, int _iMusicIndex ) {
		Dictionary<int, MusicInfoData> dicMusicInfoData;
		if ( !m_dicMusicInfoTable.TryGetValue( _eLanguage.ToString(), out dicMusicInfoData ) ) {
			Debug.LogError ( m_strFileName + " is null" );
			return false;
		}

		return dicMusicInfoData.ContainsKey( _iMusicIndex );
	}

	/// <summary>
	/// Example: asking for a language whose sub-table is absent logs a warning and searches EN
	/// instead; only when EN is absent too does it return null. The warning for a missing index
	/// names whichever sub-table was actually searched.
	/// </summary>
	public MusicInfoData GetMusicInfoData( eLanguage _eLanguage, int _iMusicIndex ) {
		if ( !IsLoadTable() ) { LoadDB( m_strFileName ); }

		string strTableName = _eLanguage.ToString();
		Dictionary<int, MusicInfoData> dicMusicInfoData;

		if ( !m_dicMusicInfoTable.TryGetValue( strTableName, out dicMusicInfoData ) ) {
            Debug.LogWarningFormat( "{0} is null", strTableName );
            strTableName = eLanguage.EN.ToString();

            if ( !m_dicMusicInfoTable.TryGetValue( strTableName, out dicMusicInfoData ) ) {
                Debug.LogWarningFormat( "{0} is null", strTableName );
                return null;
            }
		}
		
		if ( !dicMusicInfoData.ContainsKey( _iMusicIndex ) ) {
			Debug.LogWarningFormat( "\"{0}\" Table has not contains \t'{1}' field", strTableName, _iMusicIndex );
			return null;
		}
		else {
			return dicMusicInfoData[_iMusicIndex];
		}
	}
	
	#endregion
}
