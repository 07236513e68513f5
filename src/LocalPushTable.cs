/*
 * Holds local push notification definitions keyed by ID, loaded from a SQLite table, a serialized
 * byte blob or a server response. All three loaders pass entries through AddLocalPushData, which
 * merges a repeated ID into the already stored object. GetBytesTable writes fields in the same
 * order LoadBytesTable reads them, so the two must change together. LoadServerData rebuilds the
 * table from the server and then persists it through SaveTable. Lookups return null or zero for
 * unknown IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalPushTable : TsBaseTable {

	/// <summary>
	/// Keyed by iLocalPushID; a repeated ID updates the stored object in place rather than
	/// replacing it.
	/// </summary>
	private Dictionary<int, LocalPushData> m_dicLocalPushTable = new Dictionary<int, LocalPushData>();


#region [Initialize & LoadTable & SaveTable]

	public LocalPushTable() { 
		m_strFileName = "LocalPush"; 
	}

	/// <summary>
	/// Returns the live dictionary itself, so changes made by callers act on the table directly.
	/// </summary>
	public Dictionary<int, LocalPushData> DicLocalPushTable { get { return m_dicLocalPushTable; } }


	public override void Initialize () {
		m_dicLocalPushTable.Clear();
	}

	/// <summary>
	/// The table counts as loaded once it holds at least one entry, so an empty source leaves it
	/// reporting not loaded.
	/// </summary>
	public override bool IsLoadTable () {
		return (m_dicLocalPushTable.Count > 0);
	}

	public override bool IsLocalOnlyLoadTable () { return true; }

	/// <summary>
	/// Reads rows until Step returns false. The dictionary is not cleared first, so rows merge by
	/// ID into any entries already present. Returns false only for a null query.
	/// </summary>
	public override bool? LoadDBTable ( SQLiteQuery pTable, string strTableName ) {
		if ( pTable == null ) { return false; }
		
		while ( pTable.Step () ) {
			LocalPushData cLocalPush = new LocalPushData();
			cLocalPush.iLocalPushID			= GetIntFromSQL( eLocalPushDataType.i_LocalPushID.ToString() );
		    cLocalPush.localPushRegisterType = TsUtil.StringToEnum<eLocalPushRegisterType>( GetStrFromSQL( eLocalPushDataType.s_LocalPushRegisterType.ToString() ) );
			cLocalPush.iTimeForSeconds		= GetIntFromSQL( eLocalPushDataType.i_TimeForSeconds.ToString() );
			cLocalPush.strJsonMessage_KO    = GetStrFromSQL( eLocalPushDataType.s_JsonMessage_KO.ToString() );
			cLocalPush.strJsonMessage_EN    = GetStrFromSQL( eLocalPushDataType.s_JsonMessage_EN.ToString() );
			cLocalPush.strJsonMessage_JA    = GetStrFromSQL( eLocalPushDataType.s_JsonMessage_JA.ToString() );
            // Any nonzero value counts as active, e.g. 2 gives true and 0 gives false.
            cLocalPush.bActive				= (GetIntFromSQL( eLocalPushDataType.i_Active.ToString() ) == 0 ) ? false : true;

			AddLocalPushData( cLocalPush.iLocalPushID, cLocalPush );
		}

		return true;
	}

	public override bool? LoadBytesTable ( byte[] arrBytes ) {
		// Null or empty input returns false and leaves the current table untouched; only past
		// these checks is the table cleared.
		if ( arrBytes == null ) { return false; }
		if ( arrBytes.Length <= 0 ) { return false; }
		
		UnitySerializer Serializer = new UnitySerializer( arrBytes );
		m_dicLocalPushTable.Clear();
		
		// The leading count says how many records follow; each record is read field by field in
		// exactly the order GetBytesTable writes them, with the register type stored as its int
		// value.
		int iCount = Serializer.DeserializeInt();

		for(int i=0; i<iCount; ++i) {
			LocalPushData cLocalPush = new LocalPushData();
			cLocalPush.iLocalPushID				= Serializer.DeserializeInt();
			cLocalPush.localPushRegisterType	= (eLocalPushRegisterType)Serializer.DeserializeInt();
			cLocalPush.iTimeForSeconds			= Serializer.DeserializeInt();
			cLocalPush.strJsonMessage_KO		= Serializer.DeserializeString();
			cLocalPush.strJsonMessage_EN		= Serializer.DeserializeString();
			cLocalPush.strJsonMessage_JA		= Serializer.DeserializeString();
			cLocalPush.bActive					= Serializer.DeserializeBool();
			

			AddLocalPushData( cLocalPush.iLocalPushID, cLocalPush );
		}
		
		return true;
	}

	public override byte[] GetBytesTable () {
		// An empty table is first filled from the database through LoadDB; if it is still empty,
		// null is returned rather than an empty blob.
		if ( m_dicLocalPushTable.Count == 0 ) { LoadDB( m_strFileName ); }
		if ( m_dicLocalPushTable.Count == 0 ) { return null; }

		
		UnitySerializer Serializer = new UnitySerializer();
		// Layout: entry count, then for each entry its ID, register type as int, seconds, the KO,
		// EN and JA strings, and the active flag.
		Serializer.Serialize( m_dicLocalPushTable.Count );

		foreach ( KeyValuePair<int, LocalPushData> items in m_dicLocalPushTable ) {
			{
				Serializer.Serialize( items.Value.iLocalPushID ); 
				Serializer.Serialize( (int)items.Value.localPushRegisterType );
				Serializer.Serialize( items.Value.iTimeForSeconds ); 
				Serializer.Serialize( items.Value.strJsonMessage_KO );
				Serializer.Serialize( items.Value.strJsonMessage_EN );
				Serializer.Serialize( items.Value.strJsonMessage_JA );
				Serializer.Serialize( items.Value.bActive ); 
			}
		}

		return Serializer.ByteArray;
	}

	/// <summary>
	/// Returns false without touching the table when the response or its Data list is null;
	/// otherwise the whole table is replaced by the server list.
	/// </summary>
	public bool LoadServerData ( main.getLocalPushReturn _localPushListReturn ) {
		if ( _localPushListReturn == null || _localPushListReturn.Data == null ) {
			return false;
		}
			
		List<main.getLocalPushRetDataInfo> localPushList = _localPushListReturn.Data;	

		m_dicLocalPushTable.Clear();
		for( int i=0 ; i<localPushList.Count ; ++i ) {
			LocalPushData cLocalPush    = new LocalPushData();
			cLocalPush.iLocalPushID			= localPushList[i].I_LocalPushID;
			cLocalPush.localPushRegisterType = (eLocalPushRegisterType)localPushList[i].S_LocalPushRegisterType;
			cLocalPush.iTimeForSeconds		= (int)localPushList[i].I_TimeForSeconds;

			cLocalPush.strJsonMessage_KO    = TsUtil.Base64Encoding( localPushList[i].S_JsonMessage_cn );
			cLocalPush.strJsonMessage_KO    = TsUtil.Base64Decoding( cLocalPush.strJsonMessage_KO );
			
			cLocalPush.strJsonMessage_EN    = TsUtil.Base64Encoding( localPushList[i].S_JsonMessage_en );
			cLocalPush.strJsonMessage_EN    = TsUtil.Base64Decoding( cLocalPush.strJsonMessage_EN );
			
			cLocalPush.strJsonMessage_JA    = TsUtil.Base64Encoding( localPushList[i].S_JsonMessage_jp );
			cLocalPush.strJsonMessage_JA    = TsUtil.Base64Decoding( cLocalPush.strJsonMessage_JA );
			
			// Every entry loaded from the server is stored as active.
			cLocalPush.bActive              = true;
			
			AddLocalPushData( cLocalPush.iLocalPushID, cLocalPush );
		}

		// Saving happens after the loop, so the persisted state holds the full server list.
		SaveTable();

		return true;
	}	
	
	#endregion

	/// <summary>
	/// A new ID inserts the given object. For an existing ID the stored object keeps its identity
	/// and has every field except the ID overwritten, so references already held elsewhere see the
	/// new values.
	/// </summary>
	private void AddLocalPushData( int _iLocalPushID, LocalPushData _cLocalPush ) {
		if( !m_dicLocalPushTable.ContainsKey( _iLocalPushID ) ) {
			m_dicLocalPushTable[_iLocalPushID] = _cLocalPush;
		}
		else {
			m_dicLocalPushTable[_iLocalPushID].localPushRegisterType = _cLocalPush.localPushRegisterType;
			m_dicLocalPushTable[_iLocalPushID].iTimeForSeconds = _cLocalPush.iTimeForSeconds;
			m_dicLocalPushTable[_iLocalPushID].strJsonMessage_KO = _cLocalPush.strJsonMessage_KO;
			m_dicLocalPushTable[_iLocalPushID].strJsonMessage_EN = _cLocalPush.strJsonMessage_EN;
			m_dicLocalPushTable[_iLocalPushID].strJsonMessage_JA = _cLocalPush.strJsonMessage_JA;
			m_dicLocalPushTable[_iLocalPushID].bActive = _cLocalPush.bActive;
		}
	}

	public LocalPushData GetLocalPushData( int _iLocalPushID ) {
		if( !m_dicLocalPushTable.ContainsKey( _iLocalPushID ) ) {
			return null;
		}

		return m_dicLocalPushTable[_iLocalPushID];
	}

	/// <summary>
	/// Hands persistence to the shared data manager under this table's PlayerPrefs key.
	/// </summary>
	public void SaveTable() {
		SGT.Data.SaveTable_PlayerPrefs( TsDataManagerSGT.eKey.Key_LocalPushTable );
	}

	public bool ContainsKey( int _iLocalPushID ) {
		return m_dicLocalPushTable.ContainsKey( _iLocalPushID );
	}

	/// <summary>
	/// Returns 0 for an unknown ID. The cast to long comes before the multiply so large second
	/// counts cannot overflow int: 3,000,000 seconds gives 3,000,000,000 ms, beyond int's maximum
	/// of 2,147,483,647.
	/// </summary>
	public long GetTimeForMilliSeconds( int _iLocalPushID ) {
		if( !m_dicLocalPushTable.ContainsKey( _iLocalPushID ) ) {
			return 0;
		}

		return (long)m_dicLocalPushTable[_iLocalPushID].iTimeForSeconds * 1000;
	}
}
