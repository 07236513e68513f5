/*
 * Unity UI counterpart of TsUILocalize. Enabled instances register in a static list that Refresh
 * walks, and each enable writes the system string into the Text component on this GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TsUILocalize_Text : MonoBehaviour
{
	public enum eUIType
	{
		Label,
		Sprite
	};

	public eUIType m_eUIType;

	public eSystemStringType m_eString;

	public bool m_bIgnoreChangePivot;

	private string   m_strSystemString = string.Empty;
	private static List<TsUILocalize_Text> m_refreshList = new List<TsUILocalize_Text>();

	public static void Refresh()
	{
		for(int i=0; i<m_refreshList.Count; i++)
		{
			m_refreshList[i].SetLocalization();
		}
	}

	private void OnDisable()
	{
		m_refreshList.Remove(this);
	}

	private void OnEnable()
	{
		m_refreshList.Add(this);
		SetLocalization();
	}

	private void SetLocalization()
	{
		// Only values strictly between the STL_BEGIN and STL_END markers are applied.
		if((eSystemStringType.STL_BEGIN >= m_eString)
		|| (eSystemStringType.STL_END <= m_eString))
		{
			return;
		}

		m_strSystemString = TsUtil.GetSystemString(m_eString);
		Debug.Assert(!string.IsNullOrEmpty(m_strSystemString));
		switch(m_eUIType)
		{
			case eUIType.Label  : SetLocalization_Label(m_strSystemString);  break;
			case eUIType.Sprite : SetLocalization_Sprite(m_strSystemString); break;
		}
	}

	private void SetLocalization_Label(string _strSystemString)
	{
		var lbl = GetComponent<Text>();
		lbl.text = _strSystemString;	
	}

	/// <summary>
	/// The Sprite type does nothing here, so only Label instances change on screen.
	/// </summary>
	private void SetLocalization_Sprite(string _strSystemString)
	{
	}
}
