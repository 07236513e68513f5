/*
 * Static comparison methods for ordering TsMusicItemData lists; each public SortBy method fits a
 * Comparison<TsMusicItemData> for List.Sort. Every SortBy method returns 0 when either item is
 * null. Otherwise it runs the null-ordering comparer, then one key comparer, and returns the first
 * nonzero result. The private Compare methods come in pairs: the ascending one yields -1, 0 or 1
 * (or String.Compare's sign), and the descending one multiplies that by -1.
 */
using System;

using UnityEngine;

using static SGT;

public class TsSortStoreMusicList
{
//===============================================================
#region Sort
//===============================================================
	
	public static int SortByTitle(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		int iResult = 0;
		
		if (null == _lhs || null == _rhs)
		{
			return iResult;
		}
		
		// Both items are non-null at this point, so this step returns 0 and the key comparer below
		// decides the order.
		iResult = CompareByNull_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		return iResult;
	}
	
	/// <summary>
	/// Same chain as SortByTitle, but compares m_strMusician; equal musicians return 0.
	/// </summary>
	public static int SortByMusician(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		int iResult = 0;
		
		if (null == _lhs || null == _rhs)
		{
			return iResult;
		}
		
		iResult = CompareByNull_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		
		iResult = CompareByMusician_AscendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		return iResult;
	}
	
	/// <summary>
	/// Ranks by m_iDifficulty_3 alone; the other difficulty fields and m_iAvgDifficulty do not
	/// affect the order. Example: values 5 and 8 give -1, so the 5 sorts first.
	/// </summary>
	public static int SortByDifficulty(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		int iResult = 0;
		
		if (null == _lhs || null == _rhs)
		{
			return iResult;
		}
		
		iResult = CompareByNull_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		
		iResult = CompareByDifficulty_AscendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		return iResult;
	}
	
	/// <summary>
	/// Only this sort uses a descending key, so larger m_iUpdateTime values come first. Example:
	/// 200 against 100 gives 1 before negation and -1 after, placing the 200 item ahead.
	/// </summary>
	public static int SortByUpdateTime(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		int iResult = 0;
		
		if (null == _lhs || null == _rhs)
		{
			return iResult;
		}
		
		iResult = CompareByNull_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		
		iResult = CompareByUpdateTime_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		return iResult;
	}
	
	/// <summary>
	/// Items with m_bNewStatus true come first, because the key comparer returns -1 when only the
	/// left item is new.
	/// </summary>
	public static int SortByNewStatus(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		int iResult = 0;
		
		if (null == _lhs || null == _rhs)
		{
			return iResult;
		}
		
		iResult = CompareByNull_DescendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		
		iResult = CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if (0 != iResult)
		{
			return iResult;
		}
		return iResult;
	}
#endregion

//===============================================================
#region Compare
//===============================================================
	private static int CompareByNull_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// A null left item ranks first and a null right item ranks last. Two nulls give -1 because
		// the left check runs first.
		if (null == _lhs)
		{
			return -1;
		}
		
		if (null == _rhs)
		{
			return 1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Negated so that non-null items sort ahead of null ones.
	/// </summary>
	private static int CompareByNull_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByNull_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByBuyTimeIndex_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		
		// Explicit less-than and greater-than tests avoid the int overflow that subtracting the
		// two indices could cause on extreme values; the other numeric comparers follow the same
		// pattern.
		if (_lhs.m_iBuyTimeIndex < _rhs.m_iBuyTimeIndex)
		{
			return -1;
		}
		else if (_lhs.m_iBuyTimeIndex > _rhs.m_iBuyTimeIndex)
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByBuyTimeIndex_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByBuyTimeIndex_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByPlayble_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		
		// Compares the enums by their underlying numeric values, so the order follows the values
		// declared for eButtonType.
		if (_lhs.m_eButtonType < _rhs.m_eButtonType)
		{
			return -1;
		}
		else if (_lhs.m_eButtonType > _rhs.m_eButtonType)
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByPlayble_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByPlayble_AscendingOrder(_lhs, _rhs);
	}
	private static int CompareByTitle_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		return String.Compare(_lhs.m_strTitle, _rhs.m_strTitle);
	}
	
	private static int CompareByTitle_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByTitle_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByMusician_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		// List.Sort is not stable, so items whose musicians compare equal may end up in any
		// relative order.
		return String.Compare(_lhs.m_strMusician, _rhs.m_strMusician);
	}
	
	private static int CompareByMusician_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByMusician_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByDifficulty_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		
		if (_lhs.m_iDifficulty_3 < _rhs.m_iDifficulty_3)
		{
			return -1;
		}
		else if (_lhs.m_iDifficulty_3 > _rhs.m_iDifficulty_3)
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByDifficulty_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByDifficulty_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByUpdateTime_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		
		if (_lhs.m_iUpdateTime < _rhs.m_iUpdateTime)
		{
			return -1;
		}
		else if (_lhs.m_iUpdateTime > _rhs.m_iUpdateTime)
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByUpdateTime_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByUpdateTime_AscendingOrder(_lhs, _rhs);
	}
	
	private static int CompareByNewStatus_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}
		
		// Only a mismatch decides the order; two new items or two non-new items return 0.
		if (_lhs.m_bNewStatus && !_rhs.m_bNewStatus)
		{
			return -1;
		}
		else if (!_lhs.m_bNewStatus && _rhs.m_bNewStatus)
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByNewStatus_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return (-1) * CompareByNewStatus_AscendingOrder(_lhs, _rhs);
	}
#endregion
}
