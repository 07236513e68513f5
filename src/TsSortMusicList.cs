/*
 * Provides static comparison functions that order TsMusicItemData entries for a song list. Each
 * one follows the int contract of Comparison<T>, so it can be passed to a sort such as
 * List<T>.Sort. Every public Sort method builds a multi-key ordering: it calls private CompareBy
 * helpers in a fixed sequence and returns the first nonzero result, so an earlier helper always
 * outranks a later one. Each Descending helper is its ascending twin multiplied by -1. The grade
 * sorts also look up per-player results through a UserMusicTable that is fetched on first use and
 * cached in static fields shared by every call.
 */
using UnityEngine;

public class TsSortMusicList
{
	/// <summary>
	/// Key order is item type, null placement, new flag (new first), file presence (present first),
	/// then title A to Z. If either argument is null it returns 0 at once, so that pair counts as
	/// equal.
	/// </summary>
	public static int SortByTitle_CheckHasMusicFile_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		// Item type comes first in this and most other sorts, so entries of each m_eType stay in
		// contiguous groups whichever direction is chosen.
		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// The new flag is applied before any user-chosen key, so new entries stay at the top of
		// their type group in both directions.
		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Only the CheckHasMusicFile variants use this key. Items whose file is present, or that
		// load as MidiMusic, come before those without one, ahead of the title ordering.
		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// When all keys tie, returning 0 lets the sort place the pair in either order, because
		// List<T>.Sort is not stable.
		return iResult;
	}

	/// <summary>
	/// Uses the same chain as the ascending variant, but only the final title key is reversed;
	/// type, new flag and file presence keep their direction.
	/// </summary>
	public static int SortByTitle_CheckHasMusicFile_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// This is the only step that differs from SortByTitle_CheckHasMusicFile_AscendingOrder.
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Title sort without the file-presence key: type, null placement, new flag, then title
	/// ascending.
	/// </summary>
	public static int SortByTitle_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Same keys as SortByTitle_AscendingOrder with the title step reversed.
	/// </summary>
	public static int SortByTitle_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Musician sort: after type, null placement and new flag, musician name ascending decides.
	/// Ties fall to title in descending order, not ascending.
	/// </summary>
	public static int SortByMusician_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByMusician_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Two songs by the same musician are ordered by title from Z to A.
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Both the musician name and the title tie-break run descending.
	/// </summary>
	public static int SortByMusician_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByMusician_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Difficulty sort with file presence. The file key comes before difficulty, so a song missing
	/// its file never outranks one that has it, whatever its difficulty.
	/// </summary>
	public static int SortByDifficulty_CheckHasMusicFile_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Compares the three difficulty fields, highest-numbered first; see
		// CompareByDifficulty_AscendingOrder.
		iResult = CompareByDifficulty_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Same chain as the ascending form; only the difficulty key is reversed, and the title
	/// tie-break stays descending.
	/// </summary>
	public static int SortByDifficulty_CheckHasMusicFile_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByDifficulty_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Difficulty sort without file presence: type, null placement, new flag, difficulty ascending,
	/// title descending.
	/// </summary>
	public static int SortByDifficulty_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByDifficulty_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Difficulty descending with the same leading keys and a descending title tie-break.
	/// </summary>
	public static int SortByDifficulty_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByDifficulty_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}

	/// <summary>
	/// Grade sort with file presence. After the TsMusicItemData keys, the extra flag is applied
	/// (non-extra first). Then per-player results are fetched from UserMusicTable by m_iMusicIndex
	/// and compared.
	/// </summary>
	public static int SortByGrade_CheckHasMusicFile_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		// Compares the extra flag on the list item itself, before the stored results are read.
		iResult = CompareByIsExtra_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Fetches the table once and caches it in a static field. Later calls in this and the
		// other grade sorts reuse it, so the lookup is not repeated on each of the many
		// comparisons a sort makes.
		if( m_cUserMusicTable == null )
		{
			m_cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		}

		// The results land in the shared static fields and are overwritten by the next grade
		// comparison. If GetUserMusicData yields null for either song, CompareByGrade returns 0
		// and the title key decides.
		m_cUserMusicData_lhs = m_cUserMusicTable.GetUserMusicData( _lhs.m_iMusicIndex );
		m_cUserMusicData_rhs = m_cUserMusicTable.GetUserMusicData( _rhs.m_iMusicIndex );
		
		iResult = CompareByGrade_AscendingOrder( m_cUserMusicData_lhs , m_cUserMusicData_rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		return iResult;
	}
	
	/// <summary>
	/// Mirrors the ascending form with the extra-flag and grade keys reversed: extra songs and
	/// higher-ranked results come first. File presence and title keep their direction.
	/// </summary>
	public static int SortByGrade_CheckHasMusicFile_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}
		
		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Descending here puts items with bIsExtra set before those without.
		iResult = CompareByIsExtra_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		if( m_cUserMusicTable == null )
		{
			m_cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		}
		
		m_cUserMusicData_lhs = m_cUserMusicTable.GetUserMusicData( _lhs.m_iMusicIndex );
		m_cUserMusicData_rhs = m_cUserMusicTable.GetUserMusicData( _rhs.m_iMusicIndex );
		
		iResult = CompareByGrade_DescendingOrder( m_cUserMusicData_lhs , m_cUserMusicData_rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Grade sort without file presence. Unlike SortByGrade_DescendingOrder, it has no extra-flag
	/// key, so grade is compared right after the new flag.
	/// </summary>
	public static int SortByGrade_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		if( m_cUserMusicTable == null )
		{
			m_cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		}
		
		m_cUserMusicData_lhs = m_cUserMusicTable.GetUserMusicData( _lhs.m_iMusicIndex );
		m_cUserMusicData_rhs = m_cUserMusicTable.GetUserMusicData( _rhs.m_iMusicIndex );
		
		iResult = CompareByGrade_AscendingOrder( m_cUserMusicData_lhs , m_cUserMusicData_rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}
	
	/// <summary>
	/// Keys are type, null placement, new flag, extra flag descending (extra first), stored grade
	/// descending, then title descending.
	/// </summary>
	public static int SortByGrade_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		// Extra items come first, ahead of the stored-grade comparison.
		iResult = CompareByIsExtra_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		if( m_cUserMusicTable == null )
		{
			m_cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		}
		
		m_cUserMusicData_lhs = m_cUserMusicTable.GetUserMusicData( _lhs.m_iMusicIndex );
		m_cUserMusicData_rhs = m_cUserMusicTable.GetUserMusicData( _rhs.m_iMusicIndex );
		
		iResult = CompareByGrade_DescendingOrder( m_cUserMusicData_lhs , m_cUserMusicData_rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Orders by update time only, newest (largest m_iUpdateTime) first. There is no type or
	/// new-flag key, so entries of different types interleave.
	/// </summary>
	public static int SortByUpdateTime( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByUpdateTime_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Type, null placement and new flag, then title ascending. Songs with equal titles fall to
	/// musician ascending.
	/// </summary>
	public static int SortByNewStatus( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}
		
		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByNull_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByMusician_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Download-order sort: type, then MySongNewStatus (new first), then m_iDownloadIndex
	/// ascending, then title ascending. There is no null-placement key here.
	/// </summary>
	public static int SortByDownloadIndex_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		// Uses the MySongNewStatus helper rather than CompareByNewStatus; both read the same field
		// with the same rule.
		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByDownloadIndex_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}
	
	/// <summary>
	/// Same as the ascending download sort except that the download index is reversed; the title
	/// tie-break stays ascending.
	/// </summary>
	public static int SortByDownloadIndex_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}
		
		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByDownloadIndex_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// Purchase-order sort with file presence: type, new flag, file presence, m_iBuyTimeIndex
	/// ascending, then title ascending.
	/// </summary>
	public static int SortByBuyTimeIndex_CheckHasMusicFile_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;

		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByBuyTimeIndex_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}

	/// <summary>
	/// The purchase index is reversed, so the largest m_iBuyTimeIndex comes first; every other key
	/// keeps its direction.
	/// </summary>
	public static int SortByBuyTimeIndex_CheckHasMusicFile_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByBuyTimeIndex_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}
	
	/// <summary>
	/// Purchase-order sort without file presence: type, new flag, m_iBuyTimeIndex ascending, then
	/// title ascending.
	/// </summary>
	public static int SortByBuyTimeIndex_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}
		
		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByBuyTimeIndex_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}
	
	/// <summary>
	/// Largest m_iBuyTimeIndex first, with titles ascending among equal indexes.
	/// </summary>
	public static int SortByBuyTimeIndex_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		int iResult = 0;
		
		if( _lhs == null || _rhs == null )
		{
			return iResult;
		}

		iResult = CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}

		iResult = CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByBuyTimeIndex_DescendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		iResult = CompareByTitle_AscendingOrder( _lhs , _rhs );
		if( iResult != 0 )
		{
			return iResult;
		}
		
		return iResult;
	}
	
	#region Compare
	
	/// <summary>
	/// Null-first rule: a null left item gives -1 even when the right item is also null. A null
	/// right item alone gives 1, and two non-null items tie.
	/// </summary>
	private static int CompareByNull_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null )
		{
			return -1;
		}
		if( _rhs == null )
		{
			return 1;
		}

		return 0;
	}
	
	/// <summary>
	/// Negating the result puts null items after non-null ones.
	/// </summary>
	private static int CompareByNull_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByNull_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Plain numeric comparison that returns only -1, 0 or 1, so negating it in the descending twin
	/// is exact. Example: index 3 against 7 gives -1, and the descending form gives 1.
	/// </summary>
	private static int CompareByDownloadIndex_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_iDownloadIndex < _rhs.m_iDownloadIndex )
		{
			return -1;
		}
		if( _lhs.m_iDownloadIndex > _rhs.m_iDownloadIndex )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByDownloadIndex_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByDownloadIndex_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Numeric comparison of m_iBuyTimeIndex with the same -1, 0 or 1 results as the download-index
	/// helper.
	/// </summary>
	private static int CompareByBuyTimeIndex_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_iBuyTimeIndex < _rhs.m_iBuyTimeIndex )
		{
			return -1;
		}
		if( _lhs.m_iBuyTimeIndex > _rhs.m_iBuyTimeIndex )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByBuyTimeIndex_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByBuyTimeIndex_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Orders by the underlying enum value of m_eButtonType, lower first.
	/// </summary>
	private static int CompareByPlayble_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_eButtonType < _rhs.m_eButtonType )
		{
			return -1;
		}
		if( _lhs.m_eButtonType > _rhs.m_eButtonType )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByPlayble_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByPlayble_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Compares m_eType by underlying enum value; the lower value sorts first.
	/// </summary>
	private static int CompareByMusicItemType_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_eType < _rhs.m_eType )
		{
			return -1;
		}
		if( _lhs.m_eType > _rhs.m_eType )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByMusicItemType_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByMusicItemType_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Uses string.Compare with the current culture, so the order can differ between locales. A
	/// null title compares less than any non-null title and equal to another null.
	/// </summary>
	private static int CompareByTitle_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		return string.Compare( _lhs.m_strTitle , _rhs.m_strTitle );
	}

	private static int CompareByTitle_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByTitle_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Applies the same culture-sensitive rule as the title comparison, to m_strMusician.
	/// </summary>
	private static int CompareByMusician_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		return string.Compare( _lhs.m_strMusician , _rhs.m_strMusician );
	}
	
	private static int CompareByMusician_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByMusician_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Compares the difficulty fields from m_iDifficulty_3 down to m_iDifficulty_1; a lower field
	/// matters only when every higher one is equal. Example: fields (3,2,1) = (5,2,9) against
	/// (5,4,1): field 3 ties at 5, field 2 gives 2 &lt; 4, so the result is -1 and field 1 is never
	/// read.
	/// </summary>
	private static int CompareByDifficulty_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_iDifficulty_3 < _rhs.m_iDifficulty_3 )
		{
			return -1;
		}
		if( _lhs.m_iDifficulty_3 > _rhs.m_iDifficulty_3 )
		{
			return 1;
		}
		
		if( _lhs.m_iDifficulty_2 < _rhs.m_iDifficulty_2 )
		{
			return -1;
		}
		if( _lhs.m_iDifficulty_2 > _rhs.m_iDifficulty_2 )
		{
			return 1;
		}
		
		if( _lhs.m_iDifficulty_1 < _rhs.m_iDifficulty_1 )
		{
			return -1;
		}
		if( _lhs.m_iDifficulty_1 > _rhs.m_iDifficulty_1 )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByDifficulty_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByDifficulty_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Non-extra items come before extra ones; two items with the same flag tie.
	/// </summary>
	private static int CompareByIsExtra_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.bIsExtra != true && _rhs.bIsExtra == true )
		{
			return -1;
		}
		if( _lhs.bIsExtra == true && _rhs.bIsExtra != true )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByIsExtra_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByIsExtra_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Ranks stored results: a song without an extra result (bIsHaveExtra) comes before one with
	/// it, then levels 4 down to 1 are compared in turn. Within a level, combo grade ascends by
	/// enum value, then a None completion grade comes first, then completion grade is compared in
	/// reverse. Null data on either side gives 0.
	/// </summary>
	private static int CompareByGrade_AscendingOrder( UserMusicData _lhs , UserMusicData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.bIsHaveExtra != true && _rhs.bIsHaveExtra == true )
		{
			return -1;
		}
		if( _lhs.bIsHaveExtra == true && _rhs.bIsHaveExtra != true )
		{
			return 1;
		}
		
		// Level 4 is checked first; level 3 is consulted only when every level 4 step ties.
		if( _lhs.eMusicComboGrade_4 < _rhs.eMusicComboGrade_4 )
		{
			return -1;
		}
		if( _lhs.eMusicComboGrade_4 > _rhs.eMusicComboGrade_4 )
		{
			return 1;
		}
		
		// None is handled on its own so that it always ranks first whatever its enum value,
		// because the comparison below runs in reverse.
		if( _lhs.eMusicCompleteGrade_4 == eGrade.None && _rhs.eMusicCompleteGrade_4 != eGrade.None )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_4 != eGrade.None && _rhs.eMusicCompleteGrade_4 == eGrade.None )
		{
			return 1;
		}
		
		// Reversed: the larger completion grade value gives -1. Example: lhs value 3 against rhs
		// value 1 returns -1, so lhs sorts first.
		if( _lhs.eMusicCompleteGrade_4 > _rhs.eMusicCompleteGrade_4 )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_4 < _rhs.eMusicCompleteGrade_4 )
		{
			return 1;
		}
		
		// Levels 3, 2 and 1 repeat the same three steps: combo, the None check, then reversed
		// completion.
		if( _lhs.eMusicComboGrade_3 < _rhs.eMusicComboGrade_3 )
		{
			return -1;
		}
		if( _lhs.eMusicComboGrade_3 > _rhs.eMusicComboGrade_3 )
		{
			return 1;
		}

		if( _lhs.eMusicCompleteGrade_3 == eGrade.None && _rhs.eMusicCompleteGrade_3 != eGrade.None )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_3 != eGrade.None && _rhs.eMusicCompleteGrade_3 == eGrade.None )
		{
			return 1;
		}

		if( _lhs.eMusicCompleteGrade_3 > _rhs.eMusicCompleteGrade_3 )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_3 < _rhs.eMusicCompleteGrade_3 )
		{
			return 1;
		}
		
		if( _lhs.eMusicComboGrade_2 < _rhs.eMusicComboGrade_2 )
		{
			return -1;
		}
		if( _lhs.eMusicComboGrade_2 > _rhs.eMusicComboGrade_2 )
		{
			return 1;
		}
		
		if( _lhs.eMusicCompleteGrade_2 == eGrade.None && _rhs.eMusicCompleteGrade_2 != eGrade.None )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_2 != eGrade.None && _rhs.eMusicCompleteGrade_2 == eGrade.None )
		{
			return 1;
		}
		
		if( _lhs.eMusicCompleteGrade_2 > _rhs.eMusicCompleteGrade_2 )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_2 < _rhs.eMusicCompleteGrade_2 )
		{
			return 1;
		}

		if( _lhs.eMusicComboGrade_1 < _rhs.eMusicComboGrade_1 )
		{
			return -1;
		}
		if( _lhs.eMusicComboGrade_1 > _rhs.eMusicComboGrade_1 )
		{
			return 1;
		}
		
		if( _lhs.eMusicCompleteGrade_1 == eGrade.None && _rhs.eMusicCompleteGrade_1 != eGrade.None )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_1 != eGrade.None && _rhs.eMusicCompleteGrade_1 == eGrade.None )
		{
			return 1;
		}

		if( _lhs.eMusicCompleteGrade_1 > _rhs.eMusicCompleteGrade_1 )
		{
			return -1;
		}
		if( _lhs.eMusicCompleteGrade_1 < _rhs.eMusicCompleteGrade_1 )
		{
			return 1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Flips every step, including the None rule and the reversed completion comparison, so None
	/// completion grades end up last.
	/// </summary>
	private static int CompareByGrade_DescendingOrder( UserMusicData _lhs , UserMusicData _rhs )
	{
		return -1 * CompareByGrade_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Numeric comparison of m_iUpdateTime, smaller first; the descending twin serves
	/// SortByUpdateTime.
	/// </summary>
	private static int CompareByUpdateTime_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_iUpdateTime < _rhs.m_iUpdateTime )
		{
			return -1;
		}
		if( _lhs.m_iUpdateTime > _rhs.m_iUpdateTime )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByUpdateTime_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByUpdateTime_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// True sorts first: a new item gives -1 against one that is not new, so "ascending" here means
	/// new before not new.
	/// </summary>
	private static int CompareByNewStatus_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_bMySongNewStatus == true && _rhs.m_bMySongNewStatus != true )
		{
			return -1;
		}
		if( _lhs.m_bMySongNewStatus != true && _rhs.m_bMySongNewStatus == true )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByNewStatus_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByNewStatus_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Applies the same rule as CompareByNewStatus_AscendingOrder to the same m_bMySongNewStatus
	/// field; the download and purchase sorts call this one.
	/// </summary>
	private static int CompareByMySongNewStatus_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		if( _lhs.m_bMySongNewStatus == true && _rhs.m_bMySongNewStatus != true )
		{
			return -1;
		}
		if( _lhs.m_bMySongNewStatus != true && _rhs.m_bMySongNewStatus == true )
		{
			return 1;
		}
		return 0;
	}
	
	private static int CompareByMySongNewStatus_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByMySongNewStatus_AscendingOrder( _lhs , _rhs );
	}

	/// <summary>
	/// Items loaded as MidiMusic count as having a file whatever m_bHasMusicFile says, and items
	/// with a file come first.
	/// </summary>
	private static int CompareByHasMusicFile_AscendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		if( _lhs == null || _rhs == null )
		{
			return 0;
		}
		
		// A MidiMusic item counts as present even when m_bHasMusicFile is false.
		bool bIsLhsMidiMusicType = _lhs.m_eMusicLoadType == eMusicLoadType.MidiMusic;
		bool bIsRhsMidiMusicType = _rhs.m_eMusicLoadType == eMusicLoadType.MidiMusic;
		
		bool bHasMusicFile_lhs = bIsLhsMidiMusicType || _lhs.m_bHasMusicFile;
		bool bHasMusicFile_rhs = bIsRhsMidiMusicType || _rhs.m_bHasMusicFile;
		
		if( bHasMusicFile_lhs == true && bHasMusicFile_rhs == false )
		{
			return -1;
		}
		if( bHasMusicFile_lhs == false && bHasMusicFile_rhs == true )
		{
			return 1;
		}
		
		return 0;
	}
	
	private static int CompareByHasMusicFile_DescendingOrder( TsMusicItemData _lhs , TsMusicItemData _rhs )
	{
		return -1 * CompareByHasMusicFile_AscendingOrder( _lhs , _rhs );
	}

	#endregion

	/// <summary>
	/// Set by the grade sorts on first use and kept from then on.
	/// </summary>
	private static UserMusicTable m_cUserMusicTable = null;
	
	/// <summary>
	/// Working slots for the pair being compared by a grade sort. They are static, so each grade
	/// comparison overwrites the previous pair.
	/// </summary>
	private static UserMusicData m_cUserMusicData_lhs = null;
	private static UserMusicData m_cUserMusicData_rhs = null;
}
