/*
 * Drives the page indicator for the more-games list. InitNavigator shows the first count toggles,
 * hides the rest and shifts m_trOffset by m_fGap for each toggle beyond the first. SetNavigator
 * then turns on one toggle by a 1-based index and turns all the others off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TsUIMoreGameListNavigatorManager : MonoBehaviour {

	public Transform m_trOffset;
	private int m_iCount;

	#region toggle
	
	private Dictionary<int, UIToggle> m_dicMoreGameNavigatorList = new Dictionary<int, UIToggle>();
	public List<UIToggle> m_listMoreGameNavigatorList = new List<UIToggle>();

	#endregion
	
	public float m_fGap = -15f;

	void Start() {

	}

	void OnEnable() {
	}

	public void InitNavigator( int _iCount )
	{
		m_iCount = _iCount;
		Initialize();
	}

	public void SetNavigator( int _iIndex )
	{
		ActivateToggle(_iIndex);
	}

	private void Initialize()
	{
		ActivateToggleGameObject(m_iCount);
		MoveToggleByCount(m_iCount);
	}

	private void ActivateToggleGameObject(int _iCount)
	{
		Debug.Assert( null != m_listMoreGameNavigatorList );
		
		for ( int idx = 0; idx < m_listMoreGameNavigatorList.Count; ++idx )
		{
			if( idx < _iCount )
			{
				TsUtil.Activate( m_listMoreGameNavigatorList[idx].gameObject, true );
			}
			else
			{
				TsUtil.Activate( m_listMoreGameNavigatorList[idx].gameObject, false );
			}
		}
	}

	/// <summary>
	/// Offsets by gap times (count - 1), e.g. gap -15 and 4 toggles give x = -45; a single toggle
	/// gives 0.
	/// </summary>
	private void MoveToggleByCount(int _iCount)
	{
		Debug.Assert( null != m_trOffset );
		float _fNum = _iCount - 1f;
		m_trOffset.localPosition = new Vector3( m_fGap * _fNum, 0f, 0f);
	}

	#region toggle
	/// <summary>
	/// The index is 1-based: 2 turns on the toggle at position 1. An index above the toggle count
	/// returns before changing anything, and 0 turns every toggle off.
	/// </summary>
	private void ActivateToggle(int _iIndex)
	{
		for ( int idx = 0; idx < m_listMoreGameNavigatorList.Count; ++idx )
		{
			if( m_listMoreGameNavigatorList.Count < _iIndex )
			{
				return;
			}
			
			if( idx == _iIndex - 1 )
			{
				m_listMoreGameNavigatorList[idx].value = true;
			}
			else
			{
				m_listMoreGameNavigatorList[idx].value = false;
			}
		}
	}
	#endregion
}
