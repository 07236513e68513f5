using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localised UI strings from the table file SystemString: one row per string, i_StringID being the
/// eSystemStringType value, one s_ column per eLanguage. Loaded on first lookup.
/// </summary>
public class SystemStringTable : TsBaseTable
{
	/// <summary>
	/// Per string ID, the texts indexed by eLanguage.
	/// </summary>
	private Dictionary<int, string[]> m_dicSystemStringTable = new Dictionary<int, string[]>();

	public SystemStringTable()
	{
		m_strFileName = "SystemString";
	}

	public override void Initialize()
	{
		m_dicSystemStringTable.Clear();
	}

	public override bool IsLoadTable()
	{
		return (0 != m_dicSystemStringTable.Count);
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (null == pTable)
		{
			return false;
		}

		while (pTable.Step())
		{
			string[] arrString = new string[(int)eLanguage.Max];
			for (int i = 0; i < arrString.Length; ++i)
			{
				// s_EN, s_KO, ... follow eLanguage in eSystemStringDataType.
				arrString[i] = GetStrFromSQL(((eSystemStringDataType)(i + (int)eSystemStringDataType.s_EN)).ToString());
			}

			m_dicSystemStringTable[GetIntFromSQL(eSystemStringDataType.i_StringID.ToString())] = arrString;
		}

		return true;
	}

	/// <summary>
	/// The string in the current language.
	/// </summary>
	public string GetString(eSystemStringType _eSystemStringType)
	{
		return GetString(SGT.Global.Language, _eSystemStringType);
	}

	/// <summary>
	/// An empty text falls back to English; a string missing from the table gives its key name.
	/// </summary>
	public string GetString(eLanguage _eLanguage, eSystemStringType _eSystemStringType)
	{
		if (false == IsLoadTable())
		{
			LoadDB(m_strFileName);
		}

		string[] arrString = null;
		if (false == m_dicSystemStringTable.TryGetValue((int)_eSystemStringType, out arrString))
		{
			return _eSystemStringType.ToString();
		}

		string strResult = (eLanguage.None < _eLanguage && _eLanguage < eLanguage.Max) ? arrString[(int)_eLanguage] : string.Empty;
		if (string.IsNullOrEmpty(strResult))
		{
			strResult = arrString[(int)eLanguage.EN];
		}

		return strResult;
	}
}
