// Stands in for the SQLiteKit-style plugin (SQLiteDB, SQLiteQuery) and the one C#-SQLite helper the
// game calls (Community.CsharpSqlite.Sqlite3.ToCSharpTime), over Microsoft.Data.Sqlite.
using System;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection m_cConnection;

	public void Open(string path)
	{
		Close();
		m_cConnection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		m_cConnection.Open();
	}

	public void Close()
	{
		if (m_cConnection != null)
		{
			m_cConnection.Dispose();
			m_cConnection = null;
		}
	}
}

/// <summary>
/// One statement. Step runs the statement and moves to the next row, false after the last.
/// </summary>
public class SQLiteQuery
{
	SqliteCommand m_cCommand;
	SqliteDataReader m_cReader;

	public SQLiteQuery(SQLiteDB db, string sql)
	{
		m_cCommand = db.m_cConnection.CreateCommand();
		m_cCommand.CommandText = sql;
	}

	public bool Step()
	{
		m_cReader ??= m_cCommand.ExecuteReader();
		return m_cReader.Read();
	}

	object Column(string column)
	{
		object value = m_cReader.GetValue(m_cReader.GetOrdinal(column));
		return value is DBNull ? null : value;
	}

	public int GetInteger(string column) { object v = Column(column); return v == null ? 0 : Convert.ToInt32(v); }
	public double GetDouble(string column) { object v = Column(column); return v == null ? 0 : Convert.ToDouble(v); }
	public string GetString(string column) { object v = Column(column); return v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }

	public void Release()
	{
		m_cReader?.Dispose();
		m_cReader = null;
		m_cCommand?.Dispose();
		m_cCommand = null;
	}
}

namespace Community.CsharpSqlite
{
	public static class Sqlite3
	{
		/// <summary>
		/// Unix time in seconds to the local time of this machine.
		/// </summary>
		public static DateTime ToCSharpTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
		}
	}
}
