/*
 * Holds one record per music index, with a separate review point for each of four difficulties,
 * filled from a SQLite query, a byte blob or a server response. The database and byte paths store
 * whole records. LoadServerData instead receives one row per music and difficulty and merges those
 * rows into a single record per music through the difficulty-aware AddMusicReviewPoint overload.
 * After a server load the table is handed to SGT.Data.SaveTable_PlayerPrefs under the review-point
 * key.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicReviewPoint
{
	public int iMusicIndex;
	public int iReviewPoint_1;
	public int iReviewPoint_2;
	public int iReviewPoint_3;
	public int iReviewPoint_4;
}

public class MusicReviewPointTable : TsBaseTable
{
	private Dictionary<int, MusicReviewPoint> m_dicMusicReviewPointTable = new Dictionary<int, MusicReviewPoint>();

	public MusicReviewPointTable()
	{
		m_strFileName = "MusicReviewPoint";
	}

	public Dictionary<int, MusicReviewPoint> DicMusicReviewPointTable
	{
		get
		{
			return m_dicMusicReviewPointTable;
		}
	}

	public override void Initialize()
	{
		m_dicMusicReviewPointTable.Clear();
	}

	public override bool IsLoadTable()
	{
		return (0 == m_dicMusicReviewPointTable.Count) ? false : true;
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (pTable == null)
		{
			return false;
		}

		while (pTable.Step())
		{
			MusicReviewPoint cMusicReviewPoint = new MusicReviewPoint();
			
			cMusicReviewPoint.iMusicIndex     = GetIntFromSQL(eMusicReviewPointType.i_MusicIndex.ToString());
			cMusicReviewPoint.iReviewPoint_1  = GetIntFromSQL(eMusicReviewPointType.i_ReviewPoint_1.ToString());
			cMusicReviewPoint.iReviewPoint_2  = GetIntFromSQL(eMusicReviewPointType.i_ReviewPoint_2.ToString());
			cMusicReviewPoint.iReviewPoint_3  = GetIntFromSQL(eMusicReviewPointType.i_ReviewPoint_3.ToString());
			cMusicReviewPoint.iReviewPoint_4  = GetIntFromSQL(eMusicReviewPointType.i_ReviewPoint_4.ToString());
			
			AddMusicReviewPoint(cMusicReviewPoint.iMusicIndex, cMusicReviewPoint);
		}

		return true;
	}

	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		if (arrBytes == null)
		{
			return false;
		}

		if (arrBytes.Length <= 0)
		{
			return false;
		}

		UnitySerializer serializer = new UnitySerializer(arrBytes);
		m_dicMusicReviewPointTable.Clear();

		// The layout is shared with GetBytesTable: a record count, then five ints per record in
		// the order index, then difficulty 1 to 4.
		int iCount = serializer.DeserializeInt();

		for (int i=0;i<iCount;++i)
		{
			MusicReviewPoint cMusicReviewPoint = new MusicReviewPoint();
			cMusicReviewPoint.iMusicIndex          = serializer.DeserializeInt();
			cMusicReviewPoint.iReviewPoint_1       = serializer.DeserializeInt();
			cMusicReviewPoint.iReviewPoint_2       = serializer.DeserializeInt();
			cMusicReviewPoint.iReviewPoint_3       = serializer.DeserializeInt();
			cMusicReviewPoint.iReviewPoint_4       = serializer.DeserializeInt();

			AddMusicReviewPoint(cMusicReviewPoint.iMusicIndex, cMusicReviewPoint);

		}
		return true;
	}

	public override byte[] GetBytesTable()
	{
		if (m_dicMusicReviewPointTable.Count == 0)
			LoadDB(m_strFileName);

		if (m_dicMusicReviewPointTable.Count == 0)
			return null;

		UnitySerializer serializer = new UnitySerializer();

		serializer.Serialize(m_dicMusicReviewPointTable.Count);
		foreach (KeyValuePair<int, MusicReviewPoint> data in m_dicMusicReviewPointTable)
		{

			serializer.Serialize(data.Value.iMusicIndex);
			serializer.Serialize(data.Value.iReviewPoint_1);
			serializer.Serialize(data.Value.iReviewPoint_2);
			serializer.Serialize(data.Value.iReviewPoint_3);
			serializer.Serialize(data.Value.iReviewPoint_4);
		}
		return serializer.ByteArray;
	}

	public bool LoadServerData(music.getReviewPointReturn _cGetReviewPointReturn)
	{
		// The table is cleared before the null checks, so a null response or null Data leaves it
		// empty and returns false without saving.
		m_dicMusicReviewPointTable.Clear();

		if( _cGetReviewPointReturn == null )
		{
			return false;
		}
		
		if( _cGetReviewPointReturn.Data == null )
		{
			return false;
		}

		for(int i=0; i < _cGetReviewPointReturn.Data.Count; i++ )
		{
			MusicReviewPoint cMusicReviewPoint = new MusicReviewPoint();

			cMusicReviewPoint.iMusicIndex = _cGetReviewPointReturn.Data[i].Music_idx;

			// Each row starts a fresh record in which only the point for its own difficulty is
			// set. The double Point is cast to float and rounded to the nearest int, so 3.6
			// becomes 4. A difficulty outside 1 to 4 sets no point.
			switch( _cGetReviewPointReturn.Data[i].Difficulty )
			{
			case 1:
			{
				cMusicReviewPoint.iReviewPoint_1 = Mathf.RoundToInt((float)_cGetReviewPointReturn.Data[i].Point);
			}
				break;
			case 2:
			{
				cMusicReviewPoint.iReviewPoint_2 = Mathf.RoundToInt((float)_cGetReviewPointReturn.Data[i].Point);
			}
				break;
			case 3:
			{
				cMusicReviewPoint.iReviewPoint_3 = Mathf.RoundToInt((float)_cGetReviewPointReturn.Data[i].Point);
			}
				break;
			case 4:
			{
				cMusicReviewPoint.iReviewPoint_4 = Mathf.RoundToInt((float)_cGetReviewPointReturn.Data[i].Point);
			}
				break;
			}
									
			// Merging example: rows (music 7, difficulty 1, 80.4) then (music 7, difficulty 3,
			// 91.6) first insert record 7 with point 1 = 80 and the rest 0, then set point 3 to 92
			// on that same record.
			AddMusicReviewPoint(cMusicReviewPoint.iMusicIndex, (int)_cGetReviewPointReturn.Data[i].Difficulty, cMusicReviewPoint);
		}

		SaveTable();

		return true;
	}


	private void AddMusicReviewPoint(int _iIndex, MusicReviewPoint _cMusicReviewPoint)
	{
		m_dicMusicReviewPointTable[_iIndex] = _cMusicReviewPoint;
	}

	/// <summary>
	/// Merges one difficulty into an existing record by copying just that difficulty's field,
	/// leaving the other three untouched. For an unknown index the passed record is stored as it
	/// is, with zeros in the unset difficulties. A difficulty outside 1 to 4 changes nothing on an
	/// existing record.
	/// </summary>
	private void AddMusicReviewPoint(int _iIndex, int _iDifficulty, MusicReviewPoint _cMusicReviewPoint)
	{
		if( m_dicMusicReviewPointTable.ContainsKey(_iIndex) )
		{
			switch(_iDifficulty)
			{
			case 1:
				{
					m_dicMusicReviewPointTable[_iIndex].iReviewPoint_1 = _cMusicReviewPoint.iReviewPoint_1;
				}break;
			case 2:
				{
					m_dicMusicReviewPointTable[_iIndex].iReviewPoint_2 = _cMusicReviewPoint.iReviewPoint_2;
				}break;
			case 3:
				{
					m_dicMusicReviewPointTable[_iIndex].iReviewPoint_3 = _cMusicReviewPoint.iReviewPoint_3;
				}break;
			case 4:
				{
					m_dicMusicReviewPointTable[_iIndex].iReviewPoint_4 = _cMusicReviewPoint.iReviewPoint_4;
				}break;
		
			}

		}
		else
		{
			m_dicMusicReviewPointTable[_iIndex] = _cMusicReviewPoint;
		}

	}


	public MusicReviewPoint GetMusicReviewPoint(int _iMusicIndex)
	{
		if( !m_dicMusicReviewPointTable.ContainsKey(_iMusicIndex) )
		{
			return null;
		}
		
		return m_dicMusicReviewPointTable[_iMusicIndex];
	}

	private void SaveTable()
	{
		// Only LoadServerData calls this, so database and byte loads are not written back.
		SGT.Data.SaveTable_PlayerPrefs( TsDataManagerSGT.eKey.Key_MusicReviewPointTable );
	}

	public bool ContainsKey(int _iMusicIndex)
	{
		return m_dicMusicReviewPointTable.ContainsKey( _iMusicIndex );
	}

}
