using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound definitions from the table file Sound, one table per eSoundType name, one row per
/// eSoundID. Loaded on first lookup.
/// </summary>
public class SoundTable : TsBaseTable
{
	private Dictionary<string, Dictionary<eSoundID, SoundData>> m_dicSoundTable = new Dictionary<string, Dictionary<eSoundID, SoundData>>();

	public SoundTable()
	{
		m_strFileName = "Sound";
	}

	public override void Initialize()
	{
		m_dicSoundTable.Clear();
	}

	public override bool IsLoadTable()
	{
		return (0 != m_dicSoundTable.Count);
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	/// <summary>
	/// Rows whose s_SoundID is not an eSoundID name are skipped.
	/// </summary>
	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (null == pTable)
		{
			return false;
		}

		Dictionary<eSoundID, SoundData> dicSoundData = new Dictionary<eSoundID, SoundData>();
		while (pTable.Step())
		{
			eSoundID eID			= TsUtil.StringToEnum<eSoundID>(GetStrFromSQL(eSoundDataType.s_SoundID.ToString()));
			SoundData cData = new SoundData();
			cData.strResourcePath	= GetStrFromSQL(eSoundDataType.s_ResourcePath.ToString());
			cData.fDelayTime		= GetFloatFromSQL(eSoundDataType.f_DelayTime.ToString());
			cData.bLoop				= string.Equals("TRUE", GetStrFromSQL(eSoundDataType.s_Loop.ToString()), System.StringComparison.OrdinalIgnoreCase);

			if (eSoundID.None == eID)
			{
				continue;
			}
			dicSoundData[eID] = cData;
		}

		m_dicSoundTable[strTableName] = dicSoundData;
		return true;
	}

	/// <summary>
	/// Null when the type or the sound is not in the table.
	/// </summary>
	public SoundData GetSoundData(eSoundType _eSoundType, eSoundID _eSoundID)
	{
		if (false == IsLoadTable())
		{
			LoadDB(m_strFileName);
		}

		Dictionary<eSoundID, SoundData> dicSoundData = null;
		if (false == m_dicSoundTable.TryGetValue(_eSoundType.ToString(), out dicSoundData))
		{
			return null;
		}

		SoundData cData = null;
		dicSoundData.TryGetValue(_eSoundID, out cData);
		return cData;
	}
}
