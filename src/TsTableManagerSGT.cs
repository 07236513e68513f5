using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the data tables: one instance of every TsBaseTable subclass, found by GetTable. When
/// it comes up each table is initialized and read from its own file; cached bytes (TsDataManagerSGT)
/// and server answers fill the tables later.
/// </summary>
public class TsTableManagerSGT : TsMonoSingleton<TsTableManagerSGT>
{
	private Dictionary<Type, TsBaseTable> m_dicTable = new Dictionary<Type, TsBaseTable>();

	public DefaultSettingTable DefaultSetting { get { return GetTable<DefaultSettingTable>(); } }
	public UserInfoTable UserInfo { get { return GetTable<UserInfoTable>(); } }

	public override void OnInitialize()
	{
		SetDontDestroy();
		LoadAllTable();
	}

	public override void OnFinalize()
	{
		m_dicTable.Clear();
	}

	/// <summary>
	/// All tables are registered before any is read, so a table that reads another while it loads
	/// finds it.
	/// </summary>
	private void LoadAllTable()
	{
		foreach (Type cType in typeof(TsBaseTable).Assembly.GetTypes())
		{
			if (cType.IsSubclassOf(typeof(TsBaseTable)) && !cType.IsAbstract)
			{
				m_dicTable[cType] = (TsBaseTable)Activator.CreateInstance(cType);
			}
		}

		foreach (TsBaseTable cTable in m_dicTable.Values)
		{
			cTable.Initialize();
			if (!cTable.IsLoadTable())
			{
				cTable.LoadDB(cTable.m_strFileName);
			}
		}
	}

	/// <summary>
	/// Null for a type that is not a registered table.
	/// </summary>
	public T GetTable<T>() where T : TsBaseTable
	{
		TsBaseTable cTable;
		m_dicTable.TryGetValue(typeof(T), out cTable);
		return cTable as T;
	}
}
