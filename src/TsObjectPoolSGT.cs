/*
 * Loads named prefabs from Resources under the effects path on first request, caches each prefab's
 * transform, and creates its pool once. Later requests spawn from that pool, and Recycle returns
 * instances to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TsObjectPoolSGT : TsMonoSingleton<TsObjectPoolSGT>
{
	private Dictionary<string, Transform>							m_dicPrefabs	= new Dictionary<string, Transform>();

	public override void OnInitialize()
	{
		SetDontDestroy();

		m_dicPrefabs.Clear ();
	}

	public Transform Spawn(string _strName)
	{
		// A failed load adds no entry, so every later call with that name tries the load again.
		if(!m_dicPrefabs.ContainsKey(_strName))
		{
            string strPath			= string.Format("{0}/{1}", TsPath.GetPathOfFx(), _strName);
			GameObject goPrefab		= Resources.Load(strPath) as GameObject;
			if( null != goPrefab ) 
			{
				m_dicPrefabs.Add(_strName, goPrefab.transform);
				m_dicPrefabs[_strName].CreatePool();
			}
		}

		// This is reached only when the prefab could not be loaded.
		if(!m_dicPrefabs.ContainsKey(_strName)) {
			Debug.LogWarning("trObject is null");
			return null;
		}

		Transform trObject	= m_dicPrefabs[_strName].Spawn();
		if(null == trObject) {
			Debug.LogWarning("trObject is null");
		}

		return trObject;
	}
	

	public void Recycle(Transform _trObject)
	{
		if( null != _trObject ) 
		{
			_trObject.Recycle();
		}
	}

	public void SetRoot(GameObject gameObject, bool bState)
	{
		gameObject.SetActive (bState);
		// Reparents the object under this pool's own transform.
		gameObject.transform.parent = this.transform;
	}
}
