/*
 * Keeps notice entries in a dictionary keyed by index, filled from SQLite rows, from a byte blob
 * or from the server list, and picks a random active notice to show. GetBytesTable and
 * LoadBytesTable must write and read the five fields in the same order, after a leading count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// One notice entry; bActivate decides whether GetRandomNoticeData may pick it.
/// </summary>
public class NoticeData
{
	public int		iIndex			;
	public string	strNoticeName	;
	public string	strLocationURL	;
	public string	strImageURL		;
	public bool		bActivate		;
}

public class NoticeTable : TsBaseTable
{
	private Dictionary<int, NoticeData> m_dicNoticeTable = new Dictionary<int, NoticeData>();
	/// <summary>
	/// Scratch list refilled on every GetRandomNoticeData call; between calls it holds only the
	/// active notices from the last call.
	/// </summary>
	private List<NoticeData> m_listActiveNoticeDataList = new List<NoticeData>();

	public NoticeTable() { m_strFileName = "Notice"; }

	public Dictionary<int, NoticeData> DicNoticeTable { get { return m_dicNoticeTable; } }


	public override void Initialize()
	{
		m_dicNoticeTable.Clear();
	}

	public override bool IsLoadTable()
	{
		if (0 < m_dicNoticeTable.Count)
		{
			return true;
		}
		
		return false;
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	/// <summary>
	/// Adds one notice per row without clearing first; a row sharing an index replaces the earlier
	/// entry.
	/// </summary>
	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (pTable == null)
		{
			return false;
		}
		
		while (pTable.Step())
		{
			NoticeData cNotice = new NoticeData();

			cNotice.iIndex 			= GetIntFromSQL((eNoticeDataType.i_Index.ToString())) 	;
			cNotice.strNoticeName 	= GetStrFromSQL((eNoticeDataType.s_NoticeName.ToString()));
			cNotice.strLocationURL 	= GetStrFromSQL((eNoticeDataType.s_LocationURL.ToString()));
			cNotice.strImageURL 	= GetStrFromSQL((eNoticeDataType.s_ImageURL.ToString()));
			cNotice.bActivate 		= (GetIntFromSQL((eNoticeDataType.i_Activate.ToString())) == 0) ? false : true;

			AddNoticeData(cNotice.iIndex, cNotice);
		}
		
		return true;
	}

	/// <summary>
	/// Null or empty input returns false and leaves the table unchanged. Otherwise the table is
	/// cleared and notices are read back in GetBytesTable's field order.
	/// </summary>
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
		
		UnitySerializer pSerializer = new UnitySerializer(arrBytes);
		
		m_dicNoticeTable.Clear();

		int iCount = pSerializer.DeserializeInt();
		for (int k = 0; k < iCount; k++)
		{
			NoticeData cNotice = new NoticeData();

			cNotice.iIndex 				= pSerializer.DeserializeInt()	;
			cNotice.strNoticeName 		= pSerializer.DeserializeString();
			cNotice.strLocationURL 		= pSerializer.DeserializeString();
			cNotice.strImageURL 		= pSerializer.DeserializeString();
			cNotice.bActivate 			= pSerializer.DeserializeBool()	;

			AddNoticeData(cNotice.iIndex, cNotice);
		}
		
		return true;
	}

	/// <summary>
	/// Falls back to LoadDB when the table is empty, and returns null if there are still no
	/// notices.
	/// </summary>
	public override byte[] GetBytesTable()
	{
		if (m_dicNoticeTable.Count == 0)
		{
			LoadDB(m_strFileName);
		}
		
		if (m_dicNoticeTable.Count == 0)
		{
			return null;
		}
		
		UnitySerializer pSerializer = new UnitySerializer();
		
		pSerializer.Serialize(m_dicNoticeTable.Count);
		
		foreach (KeyValuePair<int, NoticeData> kvp in m_dicNoticeTable)
		{
			pSerializer.Serialize(kvp.Value.iIndex)			;
			pSerializer.Serialize(kvp.Value.strNoticeName)	;
			pSerializer.Serialize(kvp.Value.strLocationURL)	;
			pSerializer.Serialize(kvp.Value.strImageURL)	;
			pSerializer.Serialize(kvp.Value.bActivate)		;
		}
		
		return pSerializer.ByteArray;
	}

	/// <summary>
	/// Replaces all notices with the server list and saves. Each notice is keyed by its position in
	/// the list, so indices run 0, 1, 2 and so on, and every notice starts active. A null list
	/// returns false and changes nothing.
	/// </summary>
	public bool LoadServerData(List<main.getNoticeListRetDataInfo> _listNotice)
	{
		if (_listNotice == null)
		{
			return false;
		}
		m_dicNoticeTable.Clear();

		for (int k = 0; k < _listNotice.Count; k++)
		{
			NoticeData cNotice	= new NoticeData();
			cNotice.iIndex			= k;	
			cNotice.strNoticeName	= _listNotice[k].Notice_name;
			cNotice.strLocationURL	= _listNotice[k].Location_url;
			cNotice.strImageURL		= _listNotice[k].Img_url;
			cNotice.bActivate		= true;
			AddNoticeData(cNotice.iIndex, cNotice);
		}

		SaveTable();
		return true;
	}

	private void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_NoticeTable);
	}
	
	private void AddNoticeData(int _iIndex, NoticeData _cNotice)
	{
		m_dicNoticeTable[_iIndex] = _cNotice;
	}

	/// <summary>
	/// Collects the active notices and returns one chosen by TsUtil.RandomRangeForContainerIndex
	/// over the list's range. Returns null when no notice is active.
	/// </summary>
	public NoticeData GetRandomNoticeData()
	{
		Debug.LogFormat("[m_dicNoticeTable] {0}", m_dicNoticeTable);

		if (m_dicNoticeTable == null)
		{
			return null;
		}

		m_listActiveNoticeDataList.Clear();

		foreach (KeyValuePair<int, NoticeData> kvp in m_dicNoticeTable)
		{
			if (kvp.Value.bActivate)
			{
				m_listActiveNoticeDataList.Add(kvp.Value);
			}
		}

		if (m_listActiveNoticeDataList.Count <= 0)
		{
			return null;
		}

		Debug.LogFormat("[m_listActiveNoticeDataList.Count] {0}", m_listActiveNoticeDataList.Count);
		
		int iRand = TsUtil.RandomRangeForContainerIndex(0, m_listActiveNoticeDataList.Count);

		Debug.LogFormat("[m_listActiveNoticeDataList[iRand]] {0}", m_listActiveNoticeDataList[iRand]);
		
		return m_listActiveNoticeDataList[iRand];
	}
}
