/*
 * Maps each effect type to its playback settings loaded from a SQLite query. LoadDBTable turns
 * each row into an EffectData, converting frame counts to times and 0/1 flags to bools.
 * AddEffectData then stores it, and a repeated type overwrites the earlier row. GetEffectData
 * looks entries up by type.
 */
using System.Collections.Generic;
using UnityEngine;


public class EffectData
{
    public eEffect effectType;
    public string effResPath;
    public float playTime;
    public float delayTime;
    public bool followObject;
    public bool followRotation;
    public Vector3 v3PositionOffset;
    public string effDummyPath;
}


public class EffectTable : TsBaseTable
{
    Dictionary<eEffect, EffectData> m_dicEffectList = new Dictionary<eEffect, EffectData>();
    public Dictionary<eEffect, EffectData> EffectList { get { return m_dicEffectList; } }


    public EffectTable()
    {
        m_strFileName = "Effect";
    }


    public override void Initialize()
	{
        m_dicEffectList.Clear();
    }


    public override bool IsLoadTable() 
	{
        return (0 != m_dicEffectList.Count) ? true : false;
    }

    public override bool? LoadDBTable(SQLiteQuery _cTable, string _strTableName)
    {
        // A null query returns false; otherwise the result is true even if no row was read, and
        // existing entries stay unless a row overwrites them.
        if (_cTable == null) return false;

        while (_cTable.Step())
        {
            // Frame columns are divided by 30, so a PlayFrame of 45 gives a playTime of 1.5 and 0
            // stays 0.
            EffectData cBreakerData = new EffectData
            {
                effectType = TsUtil.StringToEnum<eEffect>(GetStrFromSQL(eEffectDataType.s_EffectType.ToString())),
                effResPath = (GetStrFromSQL(eEffectDataType.s_ResourcePath.ToString())),
                playTime = (GetFloatFromSQL(eEffectDataType.f_PlayFrame.ToString()) / 30.0f),
                delayTime = (GetFloatFromSQL(eEffectDataType.f_DelayFrame.ToString()) / 30.0f),
                effDummyPath = (GetStrFromSQL(eEffectDataType.s_DummyPath.ToString())),
            };
            // Only 0 and 1 are handled; any other value leaves the flag at its default of false.
            switch (GetIntFromSQL(eEffectDataType.b_FollowObject.ToString()))
            {
                case 0: cBreakerData.followObject = false; break;
                case 1: cBreakerData.followObject = true; break;
            }
            switch (GetIntFromSQL(eEffectDataType.b_FollowRotation.ToString()))
            {
                case 0: cBreakerData.followRotation = false; break;
                case 1: cBreakerData.followRotation = true; break;
            }
            // The offset components are set one by one on the record's own Vector3 field.
            cBreakerData.v3PositionOffset.x = GetFloatFromSQL(eEffectDataType.f_PositionOffsetX.ToString());
            cBreakerData.v3PositionOffset.y = GetFloatFromSQL(eEffectDataType.f_PositionOffsetY.ToString());
            cBreakerData.v3PositionOffset.z = GetFloatFromSQL(eEffectDataType.f_PositionOffsetZ.ToString());
            AddEffectData(cBreakerData.effectType, cBreakerData);
        }

        return true;
    }

    public void AddEffectData(eEffect _eType, EffectData _cData)
    {
        m_dicEffectList[_eType] = _cData;
    }


    /// <summary>
    /// Returns null for a type with no loaded entry, so callers must check the result before use.
    /// </summary>
    public EffectData GetEffectData(eEffect _eType)
    {
        EffectData cBreakerData;
        if (!m_dicEffectList.ContainsKey(_eType))
        {
            cBreakerData = null;
        }
        else
	    {
            cBreakerData = m_dicEffectList[_eType];
		}

        return cBreakerData;
    }

}//end of class EffectTable
