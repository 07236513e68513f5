using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page-indicator dots for the package list rows: shows one toggle per row and shifts the dots so
/// the visible ones stay centred.
/// </summary>
public class TsUIStorePackageListNavigatorManager : MonoBehaviour
{
	public Transform m_trOffset;
	public List<UIToggle> m_listPackageNavigatorList = new List<UIToggle>();
	public float m_fGap = -15f;

	public void InitNavigator( int _iCount )
	{
		for ( int idx = 0; idx < m_listPackageNavigatorList.Count; ++idx )
		{
			TsUtil.Activate( m_listPackageNavigatorList[idx].gameObject, idx < _iCount );
		}

		// Shifts the row by m_fGap per extra dot, e.g. 4 dots with gap -15 gives x = -45.
		m_trOffset.localPosition = new Vector3( m_fGap * (_iCount - 1f), 0f, 0f );
	}

	/// <summary>
	/// _iIndex is 1-based: index 1 lights the first toggle. An index past the toggle count changes
	/// nothing.
	/// </summary>
	public void SetNavigator( int _iIndex )
	{
		if ( m_listPackageNavigatorList.Count < _iIndex )
		{
			return;
		}

		for ( int idx = 0; idx < m_listPackageNavigatorList.Count; ++idx )
		{
			m_listPackageNavigatorList[idx].value = ( idx == _iIndex - 1 );
		}
	}
}
