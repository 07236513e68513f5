using UnityEngine;
using System.Collections.Generic;

//=====================================================================================
/// <summary>
/// Base of every data table. A table fills itself from its SQLite file
/// (TsPath.GetPathOfTable()/m_strFileName.db, one LoadDBTable call per table in the file, the
/// table's name passed along), from its own byte form (cached in EncryptedPlayerPrefs by
/// TsDataManagerSGT) or from server data. The schemas of the files are in Tables/*.sql.
/// </summary>
//=====================================================================================
public abstract class TsBaseTable
{
    /// <summary>
    /// Name of the table's SQLite file, without folder and extension.
    /// </summary>
    public string m_strFileName = string.Empty;

    /// <summary>
    /// Query whose current row GetIntFromSQL, GetStrFromSQL and GetFloatFromSQL read. It is set
    /// only while LoadDB runs LoadDBTable.
    /// </summary>
    private SQLiteQuery m_cQuery = null;

    /// <summary>
    /// Paths already reported missing, so lazy lookups warn once per file.
    /// </summary>
    private static HashSet<string> m_setMissingPath = new HashSet<string>();



    public virtual void Initialize()
    {
    }

    /// <summary>
    /// 로드한 테이블이 있는지 여부
    /// </summary>
    public virtual bool IsLoadTable()
    {
        return false;
    }

    /// <summary>
    /// True for tables that are filled locally (own file or cache) and not only from server data.
    /// </summary>
    public virtual bool IsLocalOnlyLoadTable()
    {
        return false;
    }

    /// <summary>
    /// Reads one table of the SQLite file; pTable is positioned before the first row.
    /// </summary>
    public virtual bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
    {
        return false;
    }

    /// <summary>
    /// 파일 바이트로 테이블을 등록합니다.
    /// </summary>
    public virtual bool? LoadBytesTable(byte[] arrBytes)
    {
        return false;
    }

    /// <summary>
    /// 테이블 바이트를 얻어옵니다. Null when the table has no byte form.
    /// </summary>
    public virtual byte[] GetBytesTable()
    {
        return null;
    }



    //-------------------------------------------------------------------------------------
    /// <summary>
    /// Opens the SQLite file _strFileName.db in the table folder and hands every table in it, in
    /// creation order, to LoadDBTable. A table without a file name or a missing file loads
    /// nothing and returns false.
    /// </summary>
    //-------------------------------------------------------------------------------------
    public bool LoadDB(string _strFileName)
    {
        if (string.IsNullOrEmpty(_strFileName))
        {
            return false;
        }

        string strPath = string.Format("{0}/{1}.db", TsPath.GetPathOfTable(), _strFileName);
        if (false == System.IO.File.Exists(strPath))
        {
            if (m_setMissingPath.Add(strPath))
            {
                Debug.LogWarning("[LoadDB] " + strPath + " is not exists");
            }
            return false;
        }

        bool bResult = true;
        SQLiteDB cDB = new SQLiteDB();
        try
        {
            cDB.Open(strPath);

            List<string> listTableName = new List<string>();
            SQLiteQuery cQuery = new SQLiteQuery(cDB, "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY rowid");
            while (cQuery.Step())
            {
                listTableName.Add(cQuery.GetString("name"));
            }
            cQuery.Release();

            // A table name cannot be a query parameter; it comes from the file itself and is
            // quoted as an identifier.
            for (int i = 0; i < listTableName.Count; ++i)
            {
                m_cQuery = new SQLiteQuery(cDB, string.Format("SELECT * FROM \"{0}\"", listTableName[i].Replace("\"", "\"\"")));
                try
                {
                    if (true != LoadDBTable(m_cQuery, listTableName[i]))
                    {
                        bResult = false;
                    }
                }
                finally
                {
                    m_cQuery.Release();
                    m_cQuery = null;
                }
            }
        }
        finally
        {
            cDB.Close();
        }

        return bResult;
    }



    /// <summary>
    /// Integer of the column _strColumn in the current row.
    /// </summary>
    protected int GetIntFromSQL(string _strColumn)
    {
        return m_cQuery.GetInteger(_strColumn);
    }

    /// <summary>
    /// Text of the column _strColumn in the current row; empty for NULL.
    /// </summary>
    protected string GetStrFromSQL(string _strColumn)
    {
        string strValue = m_cQuery.GetString(_strColumn);
        return (null == strValue) ? string.Empty : strValue;
    }

    /// <summary>
    /// Real number of the column _strColumn in the current row.
    /// </summary>
    protected float GetFloatFromSQL(string _strColumn)
    {
        return (float)m_cQuery.GetDouble(_strColumn);
    }
}
//=====================================================================================
