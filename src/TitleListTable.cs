using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every player title, keyed by title index; the same role for titles as AvatarListTable has for
/// avatars. Filled from the server's title list and cached in PlayerPrefs.
/// </summary>
public class TitleListTable : TsBaseTable
{
	private Dictionary<int, TitleListData> m_dicTitleListTable = new Dictionary<int, TitleListData>();

	/// <summary>
	/// 타이틀 이름 - 없음
	/// </summary>
	private readonly string m_roTitleName_None = "title_none";

	public override void Initialize()
	{
		m_dicTitleListTable.Clear();
	}

	public override bool IsLoadTable()
	{
		return (0 != m_dicTitleListTable.Count);
	}

	/// <summary>
	/// Byte layout per title: index, download type, resource name, event point, title. The read
	/// order must match GetBytesTable.
	/// </summary>
	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		if (null == arrBytes || 0 >= arrBytes.Length)
		{
			return false;
		}

		UnitySerializer cSerializer = new UnitySerializer(arrBytes);
		m_dicTitleListTable.Clear();

		int iCount = cSerializer.DeserializeInt();
		for (int i = 0; i < iCount; ++i)
		{
			TitleListData cData = new TitleListData();
			cData.iIndex			= cSerializer.DeserializeInt();
			cData.downloadType		= (eDownloadType)cSerializer.DeserializeInt();
			cData.strResourceName	= cSerializer.DeserializeString();
			cData.iEventPoint		= cSerializer.DeserializeInt();
			cData.strTitle			= cSerializer.DeserializeString();

			m_dicTitleListTable[cData.iIndex] = cData;
		}

		return true;
	}

	public override byte[] GetBytesTable()
	{
		if (0 == m_dicTitleListTable.Count)
		{
			return null;
		}

		UnitySerializer cSerializer = new UnitySerializer();
		cSerializer.Serialize(m_dicTitleListTable.Count);
		foreach (KeyValuePair<int, TitleListData> kvp in m_dicTitleListTable)
		{
			cSerializer.Serialize(kvp.Value.iIndex);
			cSerializer.Serialize((int)kvp.Value.downloadType);
			cSerializer.Serialize(kvp.Value.strResourceName);
			cSerializer.Serialize(kvp.Value.iEventPoint);
			cSerializer.Serialize(kvp.Value.strTitle);
		}

		return cSerializer.ByteArray;
	}

	/// <summary>
	/// The server list replaces the table and is saved at once.
	/// </summary>
	public bool LoadServerData(main.titleListReturn _titleListReturn)
	{
		if (null == _titleListReturn || null == _titleListReturn.Data)
		{
			return false;
		}

		m_dicTitleListTable.Clear();
		for (int i = 0; i < _titleListReturn.Data.Count; ++i)
		{
			main.titleListRetDataInfo cInfo = _titleListReturn.Data[i];

			TitleListData cData = new TitleListData();
			cData.iIndex			= cInfo.Idx;
			cData.downloadType		= (eDownloadType)cInfo.Down_status;
			cData.strResourceName	= (null == cInfo.Resource_name) ? string.Empty : cInfo.Resource_name;
			cData.iEventPoint		= cInfo.Event_point;
			cData.strTitle			= (null == cInfo.Title) ? string.Empty : cInfo.Title;

			m_dicTitleListTable[cData.iIndex] = cData;
		}

		SaveTable();
		return true;
	}

	private void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_TitleListTable);
	}

	/// <summary>
	/// Null for an unknown index.
	/// </summary>
	public TitleListData GetTitleListData(int _iTitleIndex)
	{
		TitleListData cData = null;
		m_dicTitleListTable.TryGetValue(_iTitleIndex, out cData);
		return cData;
	}

	/// <summary>
	/// Empty for an unknown index.
	/// </summary>
	public string GetTitleResourceName(int _iTitleIndex)
	{
		TitleListData cData = GetTitleListData(_iTitleIndex);
		return (null == cData) ? string.Empty : cData.strResourceName;
	}

	public string GetEmptyTitleResourceName()
	{
		return m_roTitleName_None;
	}

	/// <summary>
	/// 0 for an unknown index.
	/// </summary>
	public int GetEventPoint(int _iTitleIndex)
	{
		TitleListData cData = GetTitleListData(_iTitleIndex);
		return (null == cData) ? 0 : cData.iEventPoint;
	}
}
