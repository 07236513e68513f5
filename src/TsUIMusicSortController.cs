/*
 * Shows and cycles the song list sort mode. The current mode lives in SGT.Global.MusicSortType,
 * and the label and direction arrow are rebuilt from it each time the widget is enabled. A tap
 * moves to the next enum value, saves it through SGT.Data, updates the widget and raises the
 * static OnChangeMusicSortEvent so lists can sort again.
 */
using UnityEngine;

public sealed class TsUIMusicSortController : MonoBehaviour 
{
	public UILabel									m_labelSortType;
	public UISprite									m_spriteSortDirection;
	
	private readonly string 	m_roDownload		= "DOWNLOAD";
	private readonly string 	m_roTitle			= "TITLE";
	private readonly string 	m_roDifficulty		= "DIFFICULTY";
	private readonly string 	m_roGrade			= "GRADE";
	private readonly string 	m_roMedal			= "MEDAL";

	public delegate void OnChangeMusicSortDelegate();
	public static event OnChangeMusicSortDelegate OnChangeMusicSortEvent;
	
	
	private void OnEnable() 
	{
		Initialize();
	}
	
	private void Initialize()
	{
		SetSortButton();
	}

	private void SetSortButton()
	{
		// Reads the global mode without saving it, only to redraw the widget.
		SetSortLabel(SGT.Global.MusicSortType);
		SetSortDirection(SGT.Global.MusicSortType);
	}
	
	private void SetSortButton(eMusicSortType _eMusicSortType)
	{
		// Writes the global mode and saves it before redrawing, so listeners of the later event
		// see the new mode.
		SGT.Global.MusicSortType = _eMusicSortType;
		
		SGT.Data.Save_MusicSortType(_eMusicSortType);
		
		SetSortLabel(_eMusicSortType);
		SetSortDirection(_eMusicSortType);
	}

	private void SetSortLabel(eMusicSortType _eMusicSortType)
	{
		Debug.Assert(null != m_labelSortType);

		string strSortLabel = string.Empty;

		// Ascending and descending share a label; a mode with no case leaves the label empty.
		switch (_eMusicSortType)
		{
			case eMusicSortType.Download_AscendingOrder:	// fall-through
			case eMusicSortType.Download_DescendingOrder: 	strSortLabel = m_roDownload; 		break;
			case eMusicSortType.Title_AscendingOrder: 		// fall-through
			case eMusicSortType.Title_DescendingOrder: 		strSortLabel = m_roTitle; 			break;
			case eMusicSortType.Difficulty_AscendingOrder: 	// fall-through
			case eMusicSortType.Difficulty_DescendingOrder: strSortLabel = m_roDifficulty; 		break;
			case eMusicSortType.Grade_AscendingOrder: 		// fall-through
			case eMusicSortType.Grade_DescendingOrder: 		strSortLabel = m_roGrade; 			break;
		}

		
		m_labelSortType.text = strSortLabel;
	}

	private void SetSortDirection(eMusicSortType _eMusicSortType)
	{
		Debug.Assert(null != m_spriteSortDirection);
		
		bool bResult = false;
		
		switch (_eMusicSortType)
		{
			case eMusicSortType.Download_AscendingOrder:	// fall-through
			case eMusicSortType.Title_AscendingOrder:		// fall-through
			case eMusicSortType.Difficulty_AscendingOrder:	// fall-through
			case eMusicSortType.Grade_AscendingOrder:		
				{
					bResult = true; 
				}
				break;
				
			case eMusicSortType.Download_DescendingOrder:	// fall-through
			case eMusicSortType.Title_DescendingOrder:		// fall-through
			case eMusicSortType.Difficulty_DescendingOrder:	// fall-through
			case eMusicSortType.Grade_DescendingOrder:		
				{
					bResult = false; 
				}
				break;
		}
		
		// Ascending flips the arrow vertically; descending and unlisted modes show it unflipped.
		if (!bResult)
		{
			m_spriteSortDirection.flip = UIBasicSprite.Flip.Nothing;
		}
		else
		{
			m_spriteSortDirection.flip = UIBasicSprite.Flip.Vertically;
		}
	}
	
	// ui
	void OnEventChangeSort()
	{
		eMusicSortType eMusicSortType = SGT.Global.MusicSortType;
		// Steps through the enum in declaration order, and reaching Max wraps to
		// Download_AscendingOrder.
		eMusicSortType ++;
		
		if (eMusicSortType == eMusicSortType.Max)
		{
			eMusicSortType = eMusicSortType.Download_AscendingOrder;
		}
		
		SetSortButton(eMusicSortType);
		
		// Raised after the new mode is saved, so a listener that sorts again reads the updated
		// global value.
		if (null != OnChangeMusicSortEvent)
		{
			OnChangeMusicSortEvent();
		}
	}

	public void OnUIEventChangeSort()
	{
		OnEventChangeSort();
	}
	
	
}
