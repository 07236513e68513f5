/*
 * Plays pooled visual effects from an effect table and keeps each one in a list of EffectInstance
 * records that it moves, ages and recycles every frame. Each PlayEffect overload looks up the
 * table entry, spawns its resource from the object pool under a persistent root and fills an
 * instance. It then either lists the instance at once or, when there is a delay, starts a
 * coroutine that clones the resource and lists it later. Update promotes delayed entries, moves
 * listed effects after their dummy or reference object, and recycles expired ones. Stop methods
 * match instances by object, name or type and raise EventOfStop, and plays raise EventOfPlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marker attribute for methods. It has no fields, so only its presence on a method has meaning,
/// and AllowMultiple false limits it to one use per method.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class ShowFunctionForInspector : Attribute
{
    public ShowFunctionForInspector() { }
}

/// <summary>
/// Mutable record for one playing effect. The PlayEffect overloads fill it, UpdateEffect moves and
/// ages it, and the Stop methods match on its fields.
/// </summary>
[AddComponentMenu("TS/Effect/EffectInstance")]
public class EffectInstance
{ 
	/// <summary>
	/// Object spawned from the object pool for the table entry. UpdateEffect moves it, and
	/// RecycleEffect returns its transform to the pool.
	/// </summary>
	public GameObject effResource;
	/// <summary>
	/// Clone made by CreateInstance, only on the delayed path. RecycleEffect destroys it when it is
	/// set.
	/// </summary>
	public GameObject resObject;
	/// <summary>
	/// Object the effect is attached to. The Stop methods match on it, and UpdateEffect follows it
	/// when no dummy is set.
	/// </summary>
	public GameObject refObject;
	/// <summary>
	/// Either a child of refObject found by name, or refObject itself when the table gives the name
	/// "null". When set, it takes priority over refObject for following.
	/// </summary>
	public GameObject effDummy;

	/// <summary>
	/// Every PlayEffect overload stores the table resource path here, and StopEffectData and
	/// StopEffectDataOfLoop compare the passed name against it.
	/// </summary>
	public string aniName;

	/// <summary>
	/// Seconds left to play. UpdateEffect subtracts the frame delta unless loop is set, and removes
	/// the instance once the value drops below zero.
	/// </summary>
	public float playTime;
	public float delayTime;

	/// <summary>
	/// Added to the y of the followed position after positionOffset, except for aura instances.
	/// </summary>
	public float yGap;
	public Vector3 positionOffset = Vector3.zero;

	public bool loop;
	public bool followObject = true;
	public bool followRotation = false;

	public float scale = 1.0f;

    /// <summary>
    /// Set only by the overload that takes an explicit offset. An aura that follows a dummy is
    /// placed at the dummy's x and z with y forced to zero.
    /// </summary>
    public bool IsAura = false;
    public eEffect commonEffectType;
};

/// <summary>
/// Arguments of a play call, raised through EventOfPlay. Fields that a given play type does not use
/// keep the values passed for them, such as zero or null.
/// </summary>
public class PlayEffectEventInfo
{
    public eEffectPlayType m_ePlayType;
    public eEffect m_eEffectType = eEffect.None; 
    public float m_fPlayTime;
    public GameObject m_pObject = null;
    public float m_fYGap;
    public float m_fDelayTime;

    public Vector3 m_vPos = Vector3.zero;
    public Quaternion m_qRot = Quaternion.identity;
    public string m_strName = string.Empty;
    public float m_fScale = 1.0f;
    public bool m_fScaleRef = true;
}

/// <summary>
/// Arguments of a stop call, raised through EventOfStop. m_eStopType tells which of the other
/// fields the call filled.
/// </summary>
public class StopEffectEventInfo
{
    public eEffectStopType m_eStopType;
    public GameObject m_pObject = null;

    public eEffect m_eEffectType = eEffect.None;
    public string m_strAnimName = string.Empty;
}

[AddComponentMenu("TS/Effect/EffectManagerSGT")]
public class EffectManagerSGT : TsMonoSingleton<EffectManagerSGT>
{
    /// <summary>
    /// Parent of every spawned effect. It is created in Init and kept across scene loads.
    /// </summary>
    Transform m_trRoot_Fx = null;

    /// <summary>
    /// Effects that are aged and moved each frame. The Stop methods and the update pass take
    /// entries out of this list after recycling them.
    /// </summary>
    List<EffectInstance> m_listEffects = new List<EffectInstance>();
    /// <summary>
    /// Instances waiting for their delayTime countdown in CheckToCreateDeltaTime before they join
    /// m_listEffects.
    /// </summary>
    List<EffectInstance> m_listDelayEffects = new List<EffectInstance>();
    /// <summary>
    /// Scratch list shared by both per-frame passes and cleared at the start of each.
    /// </summary>
    List<EffectInstance> m_listRemove = new List<EffectInstance>();  
    /// <summary>
    /// Scratch vector reused in UpdateEffect to build each target position.
    /// </summary>
    Vector3 m_v3YValue = Vector2.zero;

    /// <summary>
    /// Raised after play and stop calls, with a PlayEffectEventInfo or StopEffectEventInfo as the
    /// argument and this manager as the sender.
    /// </summary>
    public TsEvent EventOfPlay = new TsEvent();
    public TsEvent EventOfStop = new TsEvent();

    /// <summary>
    /// The singleton is marked to survive scene loads before Init creates the effect root, so both
    /// persist for the whole session.
    /// </summary>
    public override void OnInitialize()
    {
        Debug.Log(this.ToString() + " # OnInitialize");

        // 파괴되지 않는 오브젝트로 설정.
        SetDontDestroy();
        Init();
    }

    public override void OnFinalize()
    {
        Debug.Log(this.ToString() + " # OnFinalize");

        Destroy(m_trRoot_Fx);
    }

    /// <summary>
    /// Creates the root that every PlayEffect overload parents spawned effects to.
    /// DontDestroyOnLoad on its transform keeps the root object, and the effects under it, across
    /// scene loads.
    /// </summary>
    void Init()
    {
        var RootGO = new GameObject("Fx_Root");
        m_trRoot_Fx = RootGO.transform;
        DontDestroyOnLoad(m_trRoot_Fx);
    }

    /// <summary>
    /// Plays two effect types ten times each at (0, 0, -1000). The literal 0 converts to float, so
    /// the call resolves to the play-time overload, where 0 means the table play time and the scale
    /// is 1.
    /// </summary>
    void PrePlayFx()
    {
        Vector3 v3pos = new Vector3(0, 0, -1000);
        int nCount = 10;        
        
        for (int nIndex = 0; nIndex < nCount; ++nIndex)
        {
            PlayEffect(eEffect.Fx_track_fx, v3pos, Quaternion.identity, eEffect.Fx_track_fx.ToString(), 0, 1);
            PlayEffect(eEffect.Fx_Touch_Glow, v3pos, Quaternion.identity, eEffect.Fx_Touch_Glow.ToString(), 0, 1);
        }
    }    

    /// <summary>
    /// Delayed entries are promoted before aging, so an entry promoted this frame is also moved and
    /// aged in the same frame.
    /// </summary>
    private void Update()
    {
        CheckToCreateDeltaTime();
        UpdateEffect();
    }

    /// <summary>
    /// Counts down each delayed instance with the game timer's delta. Once its delay reaches zero,
    /// SetPosObj places it and it is added to m_listEffects.
    /// </summary>
    void CheckToCreateDeltaTime()
    {
        m_listRemove.Clear();

        // 리스트에 추가
        for (int i = 0; i < m_listDelayEffects.Count; ++i)
        {
            if (m_listDelayEffects[i] == null)
            {
                m_listRemove.Add(m_listDelayEffects[i]);
                continue;
            }

            // Example: a delay of 0.25 with a delta of 0.1 per frame goes 0.15, 0.05, -0.05, so
            // the instance moves over on the third frame.
            m_listDelayEffects[i].delayTime -= SGT.Timer.deltaTime;
            if(m_listDelayEffects[i].delayTime <= 0.0f)
            {
                SetPosObj(m_listDelayEffects[i]);
                m_listEffects.Add(m_listDelayEffects[i]);
                m_listRemove.Add(m_listDelayEffects[i]);
            }
        }

        // 딜레임 리스트 삭제
        for (int i = 0; i < m_listDelayEffects.Count; i++)
        {
            m_listDelayEffects.Remove(m_listDelayEffects[i]);
        }
    }

    /// <summary>
    /// Moves each active effect to follow its dummy or reference object, ages the non-looping ones,
    /// and recycles those whose play time ran out.
    /// </summary>
    void UpdateEffect()
    {        
        m_listRemove.Clear();
        
        for (int i = 0; i < m_listEffects.Count; ++i)
        {
            if (m_listEffects[i] == null)
            {
                m_listRemove.Add(m_listEffects[i]);
                continue;
            }

            // A destroyed dummy tests false here, so the instance falls through to the refObject
            // check. When followObject is false, an effect with a dummy stays where it was placed.
            if (m_listEffects[i].effDummy)
            {
                if (m_listEffects[i].followObject)
                {
                    if (m_listEffects[i].IsAura)
                    {
                        // Aura effects take only the dummy's x and z. The y value is reset to
                        // zero, and neither positionOffset nor yGap is applied.
                        m_v3YValue = m_listEffects[i].effDummy.transform.position;
                        m_v3YValue.y -= m_v3YValue.y;
                        m_listEffects[i].effResource.transform.position = m_v3YValue;
                    }
                    else
                    {
                        if(m_listEffects[i].followRotation)
                        {
                            // The dummy's rotation is copied onto the effect on every frame, so
                            // the effect keeps turning with the dummy.
                            m_listEffects[i].effResource.transform.rotation = m_listEffects[i].effDummy.transform.rotation;

                         
                            // Example: a dummy at (1, 2, 3), an offset of (0, 1, 0) and a yGap of
                            // 0.5 give (1, 3.5, 3).
                            m_v3YValue = m_listEffects[i].effDummy.transform.position + m_listEffects[i].positionOffset;
                            m_v3YValue.y += m_listEffects[i].yGap;
                            m_listEffects[i].effResource.transform.position = m_v3YValue;
                        }
                        else
                        {

                            m_v3YValue = m_listEffects[i].effDummy.transform.position + m_listEffects[i].positionOffset;
                            m_v3YValue.y += m_listEffects[i].yGap;
                            m_listEffects[i].effResource.transform.position = m_v3YValue;
                        }
                    }

                }
            }
            else if (m_listEffects[i].refObject)
            {
                // With no dummy but a reference object, the offset and yGap are added to the
                // reference object's position on every frame, so the effect follows that object.
                m_v3YValue = m_listEffects[i].refObject.transform.position + m_listEffects[i].positionOffset;
                m_v3YValue.y += m_listEffects[i].yGap;
                m_listEffects[i].effResource.transform.position = m_v3YValue;
            }

            // Looping entries never lose time, so they stay until a Stop method removes them.
            if (m_listEffects[i].loop == false)
                m_listEffects[i].playTime -= SGT.Timer.deltaTime;

            // The test is strictly below zero, so an entry whose play time lands exactly on zero
            // lives one more frame.
            if (m_listEffects[i].playTime < 0)
                m_listRemove.Add(m_listEffects[i]);
        }

        // Removal happens after the scan, because removing during the index loop would shift later
        // entries down and skip one.
        for (int i = 0; i < m_listRemove.Count; ++i)
        {
            RecycleEffect(m_listRemove[i]);
            m_listEffects.Remove(m_listRemove[i]);
        }
    }

    /// <summary>
    /// Returns the pooled object to SGT.ObjectPool and destroys the clone from CreateInstance, if
    /// there is one. Callers take the instance out of m_listEffects themselves.
    /// </summary>
    private void RecycleEffect(EffectInstance _cEffInstance)
    {
        SGT.ObjectPool.Recycle(_cEffInstance.effResource.transform);
        if (_cEffInstance.resObject != null)
            Destroy(_cEffInstance.resObject);
    }

    /// <summary>
    /// Stops effects attached to pObject whose stored name equals strAnimName. Matches are
    /// collected first, because a List cannot be changed while foreach walks it without throwing.
    /// </summary>
    public void StopEffectData(GameObject pObject, string strAnimName)
    {
        if(null == pObject)
        {
            return;
        }

        SendEventOfStop(eEffectStopType.Name, strAnimName, pObject, eEffect.None);

        List<EffectInstance> arrayRemoveEffects = new List<EffectInstance>();
        foreach (var Data in m_listEffects)
        {
            if (Data == null)
                continue;

            if (pObject == Data.refObject && Data.aniName.CompareTo(strAnimName) == 0)
            {
                arrayRemoveEffects.Add(Data);
            }
        }

        foreach (var remove in arrayRemoveEffects)
        {
			RecycleEffect(remove);
            m_listEffects.Remove(remove);
        }
    }

    /// <summary>
    /// Stops effects attached to pObject that have the given type. Enum CompareTo returns zero only
    /// for the same value.
    /// </summary>
    public void StopEffectData(GameObject pObject, eEffect eEffectType)
    {
        if (null == pObject)
        {
            return;
        }

        SendEventOfStop(eEffectStopType.Type, string.Empty, pObject, eEffectType);

        List<EffectInstance> arrayRemoveEffects = new List<EffectInstance>();
        foreach (var Data in m_listEffects)
        {
            if (pObject == Data.refObject && Data.commonEffectType.CompareTo(eEffectType) == 0)
            {
                arrayRemoveEffects.Add(Data);
            }
        }

        foreach (var remove in arrayRemoveEffects)
        {
            RecycleEffect(remove);
            m_listEffects.Remove(remove);
        }
    }

    /// <summary>
    /// Works like the name-based StopEffectData, but only looping instances match, so timed effects
    /// with the same name keep running.
    /// </summary>
    public void StopEffectDataOfLoop(GameObject pObject, string strAnimName)
    {
        if (null == pObject)
        {
            return;
        }

        SendEventOfStop(eEffectStopType.NameOfLoop, strAnimName, pObject, eEffect.None);

        List<EffectInstance> arrayRemoveEffects = new List<EffectInstance>();
        foreach (var Data in m_listEffects)
        {
            if (Data == null)
                continue;

            if (pObject == Data.refObject && Data.loop == true && Data.aniName.CompareTo(strAnimName) == 0)
            {
                arrayRemoveEffects.Add(Data);
            }
        }

        foreach (var remove in arrayRemoveEffects)
        {
            // Looping effects found here are taken out of the list and handed back to the pool.
            RecycleEffect(remove);
            m_listEffects.Remove(remove);
        }
    }

    /// <summary>
    /// Stops every listed effect of the given type, whatever object it belongs to. The stop event
    /// carries a null object.
    /// </summary>
    public void StopEffect(eEffect eEffectType)
    {
        SendEventOfStop(eEffectStopType.Common, string.Empty, null, eEffectType);

        List<EffectInstance> arrayRemoveEffects = new List<EffectInstance>();
        foreach (var Data in m_listEffects)
        {
            if (Data.commonEffectType.Equals(eEffectType))
            {
                arrayRemoveEffects.Add(Data);
            }
        }

        foreach (var remove in arrayRemoveEffects)
        {
			RecycleEffect(remove);
            m_listEffects.Remove(remove);
        }
    }

    /// <summary>
    /// Stops all effects attached to pObject, whatever their type or name.
    /// </summary>
    public void StopEffectRef(GameObject pObject)
    {
        if (null == pObject)
        {
            return;
        }

        SendEventOfStop(eEffectStopType.Ref, string.Empty, pObject, eEffect.None);

        List<EffectInstance> arrayRemoveEffects = new List<EffectInstance>();
        foreach (var Data in m_listEffects)
        {
            if (pObject == Data.refObject)
            {
                arrayRemoveEffects.Add(Data);
            }
        }

        foreach (var remove in arrayRemoveEffects)
        {
			RecycleEffect(remove);
            m_listEffects.Remove(remove);
        }
    }

    /// <summary>
    /// Raises its own stop event, takes matching active instances out of the delay list, and then
    /// may stop looping effects of the same name.
    /// </summary>
    public void StopEffectAni(GameObject pObject, string strAnimName)
    {
        if (null == pObject)
        {
            return;
        }

        SendEventOfStop(eEffectStopType.Ani, strAnimName, pObject, eEffect.None);

        // List.Remove changes nothing when the item is not in m_listDelayEffects, so matches that
        // are only in the active list are left as they are.
        foreach (var Data in m_listEffects)
        {
            if (pObject == Data.refObject && Data.aniName.CompareTo(strAnimName) == 0)
            {
                m_listDelayEffects.Remove(Data);
            }
        }

        // 애니메이션 루프가 아닌경우만 삭제
        if (strAnimName.CompareTo("LOOP") == 0)
            return;

        // For any name except "LOOP", this also raises a NameOfLoop stop event, so listeners see
        // two events for one call.
        StopEffectDataOfLoop(pObject, strAnimName);
    }

    /// <summary>
    /// Reads the transform's position and rotation once, at call time. The effect does not follow
    /// the transform afterwards.
    /// </summary>
    public GameObject PlayEffect(eEffect _eEffectType, Transform _trTarget, string _strName, float _fPlayTime, float _fScale = 1.0F)
    {
        return PlayEffect(_eEffectType, _trTarget.position, _trTarget.rotation, _strName, _fPlayTime, _fScale);
    }

    /// <summary>
    /// Spawns an effect at a fixed position and rotation with no follow target and lists it at
    /// once. The table delayTime is stored but not waited on here.
    /// </summary>
    public GameObject PlayEffect(eEffect _eEffectType, Vector3 _v3Position, Quaternion _qRotation, string _strName, float _fPlayTime, float _fScale = 1.0F)
    {
        EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return null;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);

        // When the table has no entry, Data is null and the pool is not touched.
        GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

        if (Data == null || null == EffectRes)
        {
            Debug.Log("EffRes null " + _strName);
            return null;
        }

        // Parenting under the root keeps spawned effects across scene loads along with the root.
        EffectRes.transform.SetParent(m_trRoot_Fx);

        EffectInstance effInstance = new EffectInstance();
        if (effInstance == null)
            return null;

        effInstance.commonEffectType = _eEffectType;
        effInstance.aniName = Data.effResPath;
        effInstance.effDummy = null;
        effInstance.refObject = null;

        // A play time of 0 means the table's time is used. Loop stays false here, so a table time
        // of 0 expires the effect on the first update after the call.
        if (_fPlayTime == 0.0f)
            effInstance.playTime = Data.playTime;
        else
            effInstance.playTime = _fPlayTime;

        effInstance.loop = false;

        effInstance.yGap = 0.0f;
        effInstance.followObject = Data.followObject;
        effInstance.followRotation = Data.followRotation;
        effInstance.delayTime = Data.delayTime;
        effInstance.scale = _fScale;
        effInstance.effResource = EffectRes;
        effInstance.effResource.transform.position = _v3Position;
        effInstance.effResource.transform.rotation = _qRotation;

        SetEffectSpeed(ref effInstance.effResource);

        // Scale is uniform: an _fScale of 2 gives a localScale of (2, 2, 2), replacing the pooled
        // object's previous scale.
        effInstance.effResource.transform.localScale = Vector3.one * effInstance.scale;
        m_listEffects.Add(effInstance);

        // The event carries the caller's _fPlayTime, so 0 is forwarded when the table time was
        // used.
        SendEventOfPlay(eEffectPlayType.CommonTrans, _eEffectType, _v3Position, _qRotation, _strName, _fPlayTime, _fScale, null, 0.0f, true, 0.0f);
        return effInstance.effResource;
    }

    /// <summary>
    /// Same as the play-time overload, except the play time always comes from the table and
    /// _goDummy is only forwarded in the play event. The instance has no dummy or reference object,
    /// so it stays where it was placed.
    /// </summary>
    public GameObject PlayEffect(eEffect _eEffectType, Vector3 _v3Position, Quaternion _qRotation, string _strName, GameObject _goDummy, float _fScale = 1.0F )
    {
        if (_eEffectType == eEffect.None)
            return null;

        EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return null;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);

        GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

        if (Data == null || null == EffectRes)
        {
            Debug.Log("EffRes null " + _strName);
            return null;
        }

        EffectRes.transform.SetParent(m_trRoot_Fx);

        EffectInstance effInstance = new EffectInstance();
        if (effInstance == null)
            return null;

        effInstance.commonEffectType = _eEffectType;
        effInstance.aniName = Data.effResPath;
        effInstance.effDummy = null;
        effInstance.refObject = null;
        effInstance.playTime = Data.playTime;
        effInstance.loop = false;
        effInstance.yGap = 0.0f;
        effInstance.followObject = Data.followObject;
        effInstance.followRotation = Data.followRotation;

        // A table time of 0 marks a looping effect. Otherwise 0.1 seconds is added, so a table
        // time of 1.5 keeps the effect for 1.6 seconds.
        if (effInstance.playTime == 0)
        {
            effInstance.loop = true;
        }
        else
        {
            effInstance.playTime += 0.1f;
        }

        effInstance.delayTime = Data.delayTime;
        effInstance.scale = _fScale;
        effInstance.effResource = EffectRes;
        effInstance.effResource.transform.position = _v3Position;
        effInstance.effResource.transform.rotation = _qRotation;
        effInstance.effResource.transform.localScale = Vector3.one * effInstance.scale;

        SetEffectSpeed(ref effInstance.effResource);

        m_listEffects.Add(effInstance);

        SendEventOfPlay(eEffectPlayType.CommonTransDummy, _eEffectType, _v3Position, _qRotation, _strName, 0.0f, _fScale, _goDummy, 0.0f, true, 0.0f);

        return effInstance.effResource;
    }

    //케릭터나 큐브, 이펙트를 따라가도록 필요
    public void PlayEffect(  eEffect _eEffectType, GameObject _goRefObject, Vector3 _v3OffSet, string _strName,  float _fYGap, float _fEffectScale = 1.0F, bool _bScaleRef = true )
    {
        // Attaches an effect to _goRefObject with a caller-given offset and marks it as an aura.
        // It follows the dummy found from the table's dummy name. With a delay, DelayCreate clones
        // it later instead of it being listed now.
        if (_eEffectType == eEffect.None)
            return;

        EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);      

        GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

        if (Data == null || null == EffectRes)
        {
            return;
        }

        EffectRes.transform.SetParent(m_trRoot_Fx);

        EffectInstance effInstance = new EffectInstance();
        if (effInstance == null)
            return;

        effInstance.commonEffectType = _eEffectType;
        effInstance.aniName = Data.effResPath;
        // Null when the named child is missing. In that case UpdateEffect follows _goRefObject
        // itself.
        effInstance.effDummy = FindEffectDummy(Data.effDummyPath, _goRefObject);
        effInstance.refObject = _goRefObject;
        effInstance.playTime = Data.playTime;
        effInstance.loop = false;
        effInstance.yGap = _fYGap;
        effInstance.followObject = Data.followObject;
        effInstance.followRotation = Data.followRotation;
        // Because of this flag, an instance that follows a dummy is moved each frame to the
        // dummy's x and z at y zero. So _v3OffSet only shapes the first placement by SetPosObj,
        // and _fYGap is not used while a dummy is followed.
        effInstance.IsAura = true;
        if (effInstance.playTime == 0)
        {
            effInstance.loop = true;
        }
        else
        {
            effInstance.playTime += 0.1f;
        }                    
        effInstance.delayTime = Data.delayTime;
        effInstance.effResource = EffectRes;
        effInstance.scale = _fEffectScale;
        effInstance.positionOffset = _v3OffSet;
        // Placement reads effDummy, refObject and positionOffset, so it must come after they are
        // set above.
        SetPosObj(effInstance, _bScaleRef);

        SetEffectSpeed(ref effInstance.effResource);

        // With a delay, the pooled object is positioned but not listed. DelayCreate waits, clones
        // it, scales the clone and lists the instance.
        if(effInstance.delayTime != 0.0f)
        {            
            // The coroutine is started by name, so renaming DelayCreate breaks this call at run
            // time without a compile error.
            StartCoroutine("DelayCreate", effInstance);
        }
        else
        {
            if(effInstance.effResource == null)
            {
                Debug.Log("Effect res NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Effect res NULL" + effInstance.commonEffectType);
                return;
            }
            // Scale is applied only on the immediate path, right before the instance joins the
            // active list.
            effInstance.effResource.transform.localScale = Vector3.one * effInstance.scale;
            m_listEffects.Add(effInstance);
        }

        SendEventOfPlay(eEffectPlayType.CommonObject, _eEffectType, Vector3.zero, Quaternion.identity, _strName, 0.0f, _fEffectScale, _goRefObject, _fYGap, _bScaleRef, 0.0f);
    }

    //케릭터나 큐브, 이펙트를 따라가도록 필요
    public void PlayEffect(eEffect _eEffectType, GameObject _goRefObject, string _strName, float _fYGap, float _fEffectScale = 1.0F, bool _bScaleRef = true)
    {
        // Same as the offset overload, except the offset comes from the table entry. IsAura stays
        // false, so a followed effect keeps both the offset and yGap.
        EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);      

        GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

        if (Data == null || null == EffectRes)
        {
            return;
        }

        EffectRes.transform.SetParent(m_trRoot_Fx);

        EffectInstance effInstance = new EffectInstance();
        if (effInstance == null)
            return;

        effInstance.commonEffectType = _eEffectType;
        effInstance.aniName = Data.effResPath;
        effInstance.effDummy = FindEffectDummy(Data.effDummyPath, _goRefObject);
        effInstance.refObject = _goRefObject;
        effInstance.playTime = Data.playTime;
        effInstance.loop = false;
        effInstance.yGap = _fYGap;
        effInstance.followObject = Data.followObject;
        effInstance.followRotation = Data.followRotation;

        if (effInstance.playTime == 0)
        {
            effInstance.loop = true;
        }
        else
        {
            effInstance.playTime += 0.1f;
        }

        effInstance.delayTime = Data.delayTime;
        effInstance.effResource = EffectRes;
        effInstance.scale = _fEffectScale;
        // Table-defined offset, added to the dummy position in SetPosObj and UpdateEffect.
        effInstance.positionOffset = Data.v3PositionOffset;
        SetPosObj(effInstance, _bScaleRef);                    
        SetEffectSpeed(ref effInstance.effResource);

        if(effInstance.delayTime != 0.0f)
        {             
            StartCoroutine("DelayCreate", effInstance);
        }
        else
        {
            if(effInstance.effResource == null)
            {
                Debug.Log("Effect res NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Effect res NULL" + effInstance.commonEffectType);
                return;
            }
            effInstance.effResource.transform.localScale = Vector3.one * effInstance.scale;
            m_listEffects.Add(effInstance);
        }

        SendEventOfPlay(eEffectPlayType.CommonObject, _eEffectType, Vector3.zero, Quaternion.identity, _strName, 0.0f, _fEffectScale, _goRefObject, _fYGap, _bScaleRef, 0.0f);
    }

    /// <summary>
    /// Like the previous overload, but the caller may override the table delay. The table offset is
    /// not copied, so positionOffset stays zero.
    /// </summary>
    public void PlayEffect(eEffect _eEffectType, float _fDelayTime, GameObject _goRefObject, string _strName, float _fYGap, float _fEffectScale = 1.0F, bool _bScaleRef = true)
    {
        EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);      

        GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

        if (Data == null || null == EffectRes)
        {
            return;
        }

        EffectRes.transform.SetParent(m_trRoot_Fx);

        EffectInstance effInstance = new EffectInstance();
        if (effInstance == null)
            return;

        effInstance.commonEffectType = _eEffectType;
        effInstance.aniName = Data.effResPath;
        effInstance.effDummy = FindEffectDummy(Data.effDummyPath, _goRefObject);
        effInstance.refObject = _goRefObject;
        effInstance.playTime = Data.playTime;
        effInstance.loop = false;
        effInstance.yGap = _fYGap;
        effInstance.followObject = Data.followObject;
        effInstance.followRotation = Data.followRotation;

        if (effInstance.playTime == 0)
        {
            effInstance.loop = true;
        }
        else
        {
            effInstance.playTime += 0.1f;
        }

        // A delay of 0 falls back to the table value. Example: 0 with a table delay of 0.5 waits
        // 0.5 seconds, while 1.2 waits 1.2 seconds.
        if (_fDelayTime == 0.0f)
            effInstance.delayTime = Data.delayTime;
        else
            effInstance.delayTime = _fDelayTime;

        effInstance.effResource = EffectRes;        
        SetPosObj(effInstance, _bScaleRef);
        SetEffectSpeed(ref effInstance.effResource);
        // The scale is stored after placement. A delayed instance takes it when it is created, and
        // an instance without delay takes it just before it is listed.
        effInstance.scale = _fEffectScale;      

        if(effInstance.delayTime != 0.0f)
        {             
            StartCoroutine("DelayCreate", effInstance);
        }
        else
        {
            if(effInstance.effResource == null)
            {
                Debug.Log("Effect res NULL !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Effect res NULL" + effInstance.commonEffectType);
                return;
            }
            effInstance.effResource.transform.localScale = Vector3.one * effInstance.scale;
            m_listEffects.Add(effInstance);
        }

        // The event carries the caller's raw delay, 0 included, not the value chosen above.
        SendEventOfPlay(eEffectPlayType.CommonObjectDelay, _eEffectType, Vector3.zero, Quaternion.identity, _strName, 0.0f, _fEffectScale, _goRefObject, _fYGap, _bScaleRef, _fDelayTime);
    }

    /// <summary>
    /// Returns the first transform under _goGameObject, itself included, whose name matches. The
    /// name "null" or a null object returns _goGameObject unchanged, and no match returns null.
    /// </summary>
    private GameObject FindEffectDummy(string _strDummyName, GameObject _goGameObject)
    {
        if (_strDummyName == "null" || _goGameObject == null)
            return _goGameObject;

        GameObject findObject = null;
        // GetComponentsInChildren with no argument skips inactive objects, so an inactive child
        // with the dummy name is not found.
        Transform[] trList = _goGameObject.GetComponentsInChildren<Transform>();

        foreach (var trDummy in trList)
        {
            if (trDummy.gameObject.name == _strDummyName)
            {
                findObject = trDummy.gameObject;
                break;
            }
        }
        
        return findObject;
    }

    /// <summary>
    /// Sets the pooled object's start pose. With no dummy, it takes refObject's position and
    /// rotation. Otherwise it takes the dummy position plus the offset, and the dummy's rotation
    /// only when followRotation is set. yGap is not applied here.
    /// </summary>
    private void SetPosObj( EffectInstance _cEffInstance, bool _bScaleRef = true)
    {   
        if (_cEffInstance.effDummy == null)
        {
            if (_cEffInstance.effResource != null)
            {
                _cEffInstance.effResource.transform.position = _cEffInstance.refObject.transform.position;
                _cEffInstance.effResource.transform.rotation = _cEffInstance.refObject.transform.rotation;
            }
        }
        else
        {
            if (_cEffInstance.followRotation)
            {
                _cEffInstance.effResource.transform.position = _cEffInstance.effDummy.transform.position + _cEffInstance.positionOffset;
                _cEffInstance.effResource.transform.rotation = _cEffInstance.effDummy.transform.rotation;
            }
            else
            {
                _cEffInstance.effResource.transform.position = _cEffInstance.effDummy.transform.position + _cEffInstance.positionOffset;            
            }
        }
    }

    /// <summary>
    /// Clones effResource at the start pose for the delayed path and stores the clone in resObject.
    /// With no dummy and no refObject, nothing is cloned and null comes back, so DelayCreate does
    /// not list the instance.
    /// </summary>
    private GameObject CreateInstance(EffectInstance _cEffInstance, bool _bScaleRef = true)
    {   
        if (_cEffInstance.effDummy == null)
        {
            if (_cEffInstance.refObject != null)
            {
                _cEffInstance.resObject = Instantiate(_cEffInstance.effResource, _cEffInstance.refObject.transform.position, _cEffInstance.refObject.transform.rotation) as GameObject;
            }
        }
        else
        {
            if (_cEffInstance.followObject)
            {
                // followObject decides whether the clone takes the dummy's rotation or keeps the
                // resource's own.
                _cEffInstance.resObject = Instantiate(_cEffInstance.effResource, _cEffInstance.effDummy.transform.position + _cEffInstance.positionOffset, _cEffInstance.effDummy.transform.rotation) as GameObject;
            }
            else
            {
                _cEffInstance.resObject = Instantiate(_cEffInstance.effResource, _cEffInstance.effDummy.transform.position + _cEffInstance.positionOffset, _cEffInstance.effResource.transform.rotation) as GameObject;
            }
        }

        // Scale is set only when there is a live refObject and _bScaleRef is true. Following
        // effects copy refObject's localScale times scale, so (2, 2, 2) with a scale of 1.5 gives
        // (3, 3, 3); other effects multiply the clone's own scale.
        if (_cEffInstance.resObject != null && _cEffInstance.refObject != null && _bScaleRef)
        {
            if(_cEffInstance.followObject)
                _cEffInstance.resObject.transform.localScale = _cEffInstance.refObject.transform.localScale * _cEffInstance.scale;
            else
                _cEffInstance.resObject.transform.localScale = _cEffInstance.resObject.transform.localScale * _cEffInstance.scale;
        }

        return _cEffInstance.resObject;
    }

    //딜레이 있을 경우 코루틴 재생
    IEnumerator DelayCreate(EffectInstance _cEffInstance)
    {
        // WaitForSeconds counts Unity's scaled time, and delayTime is read once when the wait
        // starts.
        yield return new WaitForSeconds(_cEffInstance.delayTime);

        // A reference object destroyed during the wait compares equal to null, so the effect is
        // dropped and only a log line is written.
        if (_cEffInstance.refObject != null)
        {
            if (CreateInstance(_cEffInstance) != null)
                m_listEffects.Add(_cEffInstance);
        }
        else
        {
            Debug.Log("EffectRef NULL");
        }
    }

    /// <summary>
    /// Waits, then takes the instance off the active list and destroys its clone. The pooled object
    /// is not returned to the pool here.
    /// </summary>
    IEnumerator DelayDestroy(EffectInstance _cEffInstance, float _fDelayTime)
    {
        yield return new WaitForSeconds(_fDelayTime);

        m_listEffects.Remove(_cEffInstance);
        Destroy(_cEffInstance.resObject);
    }

	/// <summary>
	/// Spawns the table's resource from the pool and hands it to the caller without creating an
	/// instance, so UpdateEffect never moves or recycles it.
	/// </summary>
	public GameObject GetEffectRes(eEffect _eEffectType, ref float _fPlayTime)
	{        
		EffectTable TableInfo = SGT.Table.GetTable<EffectTable>();
        if (TableInfo == null)
            return null;

        EffectData Data = TableInfo.GetEffectData(_eEffectType);

		GameObject EffectRes = Data == null ? null : SGT.ObjectPool.Spawn(Data.effResPath).gameObject;

		if (Data != null && null != EffectRes)
        {            
			return EffectRes;
        }
		return null;
	}

    /// <summary>
    /// Multiplies the particle playback speed by the current game speed, or the sprite animation's
    /// m_TimeGap when there is no particle system. Only the component on the root object is
    /// changed. Example: a GameSpeed of 2 doubles playbackSpeed.
    /// </summary>
    void SetEffectSpeed(ref GameObject _object)
    {
        if(_object.GetComponent<ParticleSystem>() != null)
        {
            _object.GetComponent<ParticleSystem>().playbackSpeed *= SGT.Timer.GameSpeed;
        }
        else if(_object.GetComponent<Fx_SpriteAnimation>() != null)
        {
            _object.GetComponent<Fx_SpriteAnimation>().m_TimeGap *= SGT.Timer.GameSpeed;
        }
    }

    /// <summary>
    /// Packs the stop arguments into a new StopEffectEventInfo and raises EventOfStop. Each Stop
    /// method calls it before removing anything, so listeners run even when nothing matches.
    /// </summary>
    private void SendEventOfStop(eEffectStopType eStopType, string strAnimName, GameObject pObject, eEffect eEffectType)
    {
        StopEffectEventInfo pEventInfo = new StopEffectEventInfo();
        pEventInfo.m_eStopType = eStopType;
        pEventInfo.m_strAnimName = strAnimName;
        pEventInfo.m_pObject = pObject;
        pEventInfo.m_eEffectType = eEffectType;

        EventOfStop.CallBack(this, pEventInfo);
    }
    /// <summary>
    /// Copies the play arguments into a new PlayEffectEventInfo and raises EventOfPlay. It runs
    /// only after an effect was spawned, so failed lookups raise no event.
    /// </summary>
    private void SendEventOfPlay(eEffectPlayType ePlayType, eEffect pEffectType, Vector3 vPos, Quaternion qRot, string m_strName, float fPlayTime, float fScale, GameObject pObject, float fYGap, bool fScaleRef, float fDelayTime)
    {
        PlayEffectEventInfo pEventInfo = new PlayEffectEventInfo();
        pEventInfo.m_ePlayType          = ePlayType;
        pEventInfo.m_eEffectType        = pEffectType;
        pEventInfo.m_vPos               = vPos;
        pEventInfo.m_qRot               = qRot;
        pEventInfo.m_strName            = m_strName;
        pEventInfo.m_fPlayTime          = fPlayTime;
        pEventInfo.m_fScale             = fScale;
        pEventInfo.m_pObject            = pObject;
        pEventInfo.m_fYGap              = fYGap;
        pEventInfo.m_fScaleRef          = fScaleRef;
        pEventInfo.m_fDelayTime         = fDelayTime;

        EventOfPlay.CallBack(this, pEventInfo);
    }

    /// <summary>
    /// Plays every effect type through the dummy overload at (0, 0, -1000) with no dummy, and that
    /// overload rejects eEffect.None. Enum values come in ascending numeric order, and returning at
    /// MAX skips MAX and every value after it.
    /// </summary>
    public void EffectToAllPlay()
    {
        Vector3 v3pos = new Vector3(0, 0, -1000);

        foreach (eEffect effect in System.Enum.GetValues(typeof(eEffect)))
        {
            if (effect == eEffect.MAX)
                return;

            PlayEffect(effect, v3pos, Quaternion.identity, effect.ToString(), null);
        }
    }

    /// <summary>
    /// Stops each type that comes before MAX through StopEffect, raising one stop event per type.
    /// </summary>
    public void EffectToAllStop()
    {
        foreach (eEffect effect in System.Enum.GetValues(typeof(eEffect)))
        {
            if (effect == eEffect.MAX)
                return;

            StopEffect(effect);
        }
    }

    /// <summary>
    /// 이펙트 테이블에 존재하는 이펙트의 오브젝트 풀링 생성
    /// </summary>
    public void CreatePoolOfAllEffect()
    {
        // Builds a pool for each table entry from its resource under the effect folder. Entries
        // whose load result is null are skipped without a message.
        EffectTable effectTable = SGT.Table.GetTable<EffectTable>();
        if (effectTable == null)
        {            
            Debug.LogWarning("EffectTable is null");
            return;
        }
            
        string strResPath = null;
        Transform obj = null;

        foreach (var effect in effectTable.EffectList)
        {
            // Example: an effResPath of "A/B" under a folder path of "Fx" gives "Fx/A/B".
            strResPath = string.Format("{0}/{1}", TsPath.GetPathOfFx(), effect.Value.effResPath);

            obj = Resources.Load(strResPath) as Transform;
            if (null != obj)
            {
                obj.CreatePool();
            }
        }
    }
}
