/*
 * Keeps one review-point record per music index, filled from a SQLite query, from a byte blob, or
 * one entry at a time through UpdateMusicReviewPoint. LoadBytesTable and GetBytesTable share one
 * layout: a record count, then an index and a point for each record. GetBytesTable first tries
 * LoadDB when the dictionary is empty. Every insert goes through AddMusicReviewPointData, so a
 * later record for the same music index replaces the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicReviewPointData
{
	public int iMusicIndex;
	public int iDifficulty;
	public int iReviewPoint;
}

public class MusicReviewPointDataTable : TsBaseTable
{
	private Dictionary<int, MusicReviewPointData> m_dicMusicReviewPointDataTable = new Dictionary<int, MusicReviewPointData>();

	public MusicReviewPointDataTable()
	{
		m_strFileName = "MusicReviewPointData";
	}

	public Dictionary<int, MusicReviewPointData> DicMusicReviewPointDataTable
	{
		get
		{
			return m_dicMusicReviewPointDataTable;
		}
	}

	public override void Initialize()
	{
		m_dicMusicReviewPointDataTable.Clear();
	}

	public override bool IsLoadTable()
	{
		// An empty dictionary reports as not loaded, even right after a load that found zero rows.
		return (0 == m_dicMusicReviewPointDataTable.Count) ? false : true;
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
			MusicReviewPointData cMusicReviewPointData = new MusicReviewPointData();

			// Only the index and point columns are read, so iDifficulty keeps its default of 0 for
			// rows from the database.
			cMusicReviewPointData.iMusicIndex       = GetIntFromSQL(eMusicReviewPointDataType.i_MusicIndex.ToString());
			cMusicReviewPointData.iReviewPoint      = GetIntFromSQL(eMusicReviewPointDataType.i_ReviewPoint.ToString());

			AddMusicReviewPointData(cMusicReviewPointData.iMusicIndex, cMusicReviewPointData);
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
		
		m_dicMusicReviewPointDataTable.Clear();
		int iCount = serializer.DeserializeInt();

		for (int i=0; i < iCount; ++i)
		{
			MusicReviewPointData cMusicReviewPointData = new MusicReviewPointData();
			cMusicReviewPointData.iMusicIndex  = serializer.DeserializeInt();
			// iDifficulty is not part of the byte layout, so records read here carry 0 for it,
			// matching what GetBytesTable writes.
			cMusicReviewPointData.iReviewPoint = serializer.DeserializeInt();

			AddMusicReviewPointData(cMusicReviewPointData.iMusicIndex, cMusicReviewPointData);
		}

		return true;
	}

	public override byte[] GetBytesTable()
	{
		if (m_dicMusicReviewPointDataTable.Count == 0)
			LoadDB(m_strFileName);

		if (m_dicMusicReviewPointDataTable.Count == 0)
			return null;

		UnitySerializer serializer = new UnitySerializer();

		serializer.Serialize(m_dicMusicReviewPointDataTable.Count);
		foreach (KeyValuePair<int, MusicReviewPointData> data in m_dicMusicReviewPointDataTable)
		{

			serializer.Serialize(data.Value.iMusicIndex);
			serializer.Serialize(data.Value.iReviewPoint);
		}
		return serializer.ByteArray;
	}

	private void AddMusicReviewPointData(int _iIndex, MusicReviewPointData _cMusicReviewPointData)
	{
		m_dicMusicReviewPointDataTable[_iIndex] = _cMusicReviewPointData;
	}

	public MusicReviewPointData GetMusicReviewPointDataData(int _iMusicIndex)
	{
		if( !m_dicMusicReviewPointDataTable.ContainsKey(_iMusicIndex) )
		{
			return null;
		}
		
		return m_dicMusicReviewPointDataTable[_iMusicIndex];
	}

	private void SaveTable()
	{
	}

	public bool UpdateMusicReviewPoint(int _iMusicIndex, int _iDifficulty, int _iReviewPoint)
	{
		// Zero and negative points are rejected with false before anything is stored. The new
		// record replaces any existing one for the music index whatever its difficulty, so
		// updating difficulty 2 after difficulty 1 keeps only the difficulty 2 point.
		if (_iReviewPoint <= 0)
		{
			return false;
		}
		
		MusicReviewPointData cMusicReviewPointData = new MusicReviewPointData();
		
		cMusicReviewPointData.iMusicIndex = _iMusicIndex;
		cMusicReviewPointData.iDifficulty = _iDifficulty;
		cMusicReviewPointData.iReviewPoint = _iReviewPoint;
		
		AddMusicReviewPointData(cMusicReviewPointData.iMusicIndex, cMusicReviewPointData);
		
		SaveTable();
		
		return true;
	}

	public bool ContainsKey(int _iMusicIndex)
	{
		return m_dicMusicReviewPointDataTable.ContainsKey( _iMusicIndex );
	}

	public bool ClearPlayData()
	{
		m_dicMusicReviewPointDataTable.Clear();

		return true;
	}
}
