/*
 * Applies a localized system string to the NGUI label or sprite on the same GameObject. A static
 * list of enabled instances lets Refresh re-apply every one of them. Instances join the list in
 * OnEnable, leave it in OnDisable, and are localized on each enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class TsUILocalize : MonoBehaviour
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
	private static List<TsUILocalize> m_refreshList = new List<TsUILocalize>();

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
		// Only values strictly between STL_BEGIN and STL_END are looked up; the markers themselves
		// and anything outside them leave the widget unchanged.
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

	private void SetLabelPivot(UILabel lbl)
	{
		if (null == lbl)
		{
			return;
		}

		// Top, Bottom and Center pivots are kept, so only Left and Right reach the language check:
		// AR_XA gets Right and every other language gets Left.
		switch (lbl.pivot)
		{
			case UIWidget.Pivot.Top:
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.Bottom:
			case UIWidget.Pivot.BottomLeft:
			case UIWidget.Pivot.BottomRight:
			case UIWidget.Pivot.Center:

				return;
		}

		if (m_bIgnoreChangePivot)
		{
			return;
		}

		switch (SGT.Global.Language)
		{
			case eLanguage.AR_XA:
			lbl.pivot = UIWidget.Pivot.Right;
			break;

			default:
			lbl.pivot = UIWidget.Pivot.Left;
			break;
		}
	}

	private void SetLocalization_Label(string _strSystemString)
	{
		var lbl = GetComponent<UILabel>();
		Debug.Assert(null != lbl);
		lbl.text = _strSystemString;
		lbl.SetDirty();
	}

	private void SetLocalization_Sprite(string _strSystemString)
	{
		var spr = GetComponent<UISprite>();
		Debug.Assert(null != spr);
		spr.spriteName = _strSystemString;
		spr.MakePixelPerfect();
		spr.SetDirty();	
	}
}
