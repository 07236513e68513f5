using UnityEngine;

/// <summary>
/// MultiMusicList를 정렬하는 기능들을 모음
/// </summary>
public class TsSortMultiMusicList
{

	/// <summary>
	/// Type > NewStatus > HasMusicFile > Title(오름차순) 순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByTitle_CheckHasMusicFile_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Each public method follows the Comparison<T> sign rule: negative puts _lhs first,
		// positive puts _rhs first, and 0 leaves the pair tied. Every rule returns on its first
		// nonzero result.
		int	iResult	=	0;
		// If either item is null, the pair is treated as equal, and none of the rules below are
		// reached.
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Download까지 같으면 Title(Ascending Order)으로 정렬한다
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}
	
	/// <summary>
	/// Type > NewStatus > HasMusicFile > Title(내림차순) 순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByTitle_CheckHasMusicFile_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Identical to the ascending variant except at the final title step. Type, new status and
		// download state keep their ascending direction.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Download까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > MySong > ActiveSelect > RequireCredit > Title(오름차순) 순으로 Ascending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByTitle_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Here, owned state, active state and unlock cost rank above the title, in that order,
		// instead of new status and download state.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 4. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Title(Ascending Order)으로 정렬한다
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > MySong > ActiveSelect > RequireCredit > Title(내림차순) 순으로 Descending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByTitle_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Identical to SortByTitle_AscendingOrder except that the final title step is reversed.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 4. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 5. Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > NewStatus > Musician(오름차순) > Title(내림차순) 순으로 Ascending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByMusician_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Unlike the title sorts, this one has no download or cost rule. New status is the only
		// rule between type and musician.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. Musician 정렬
		iResult	=	CompareByMusician_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Musician까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > NewStatus > Musician(내림차순) > Title(내림차순) 순으로 Descending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByMusician_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Only the musician step is reversed. The title tiebreak stays descending, as in the
		// ascending variant.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. Musician 정렬
		iResult	=	CompareByMusician_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Musician까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > NewStatus > HasMusicFile > Difficulty(오름차순) > Title(내림차순)  순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDifficulty_CheckHasMusicFile_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Difficulty is compared only after type, new status and download state all tie.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Difficulty 정렬
		iResult	=	CompareByDifficulty_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Difficulty까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > NewStatus > HasMusicFile > Difficulty(내림차순) > Title(내림차순)  순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDifficulty_CheckHasMusicFile_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Only the difficulty step is reversed. The type, new and download rules keep their
		// ascending direction, and the title tiebreak stays descending.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Difficulty 정렬
		iResult	=	CompareByDifficulty_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Difficulty까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > MySong > ActiveSelect > RequireCredit > Difficulty(오름차순) > Title(내림차순) 순으로 Ascending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDifficulty_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Cost ranks above difficulty here, so a cheaper hard song precedes a costlier easy one.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 4. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 5. Difficulty 정렬
		iResult	=	CompareByDifficulty_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 6. Title(Descending Order)
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > MySong > ActiveSelect > RequireCredit > Difficulty(내림차순) > Title(내림차순) 순으로 Descending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDifficulty_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Identical to SortByDifficulty_AscendingOrder except for the direction of the difficulty
		// step.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 4. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 5. Difficulty 정렬
		iResult	=	CompareByDifficulty_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 6. Title(Descending Order)
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > NewStatus > HasMusicFile > Extra > Grade(오름차순) > Title(내림차순)  순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByGrade_CheckHasMusicFile_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// The extra flag on the item is checked before the grade records are loaded, so the table
		// lookup runs only for pairs that tie on every earlier rule.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Extra 보유 여부로 정렬한다
		iResult	=	CompareByIsExtra_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Grade 정렬
		{
			// * Gard는 UserMusicData에 등록되어 있으므로, 추가적인 조건이 필요하다
			// 5.1 우선 MusicTable이 활성화되어있는지 확인한다
			if(TsSortMultiMusicList.m_cUserMusicTable	==	null)
			{
				// The table is looked up only on the first grade sort and then cached in a static
				// field for every later comparison and every later sort. The as-cast leaves the
				// field null if the table returned is not a UserMusicTable.
				TsSortMultiMusicList.m_cUserMusicTable	=	SGT.Table.GetTable<UserMusicTable>() as UserMusicTable;
			}
			
			// 5.2 UserMusicData를 꺼내옴
			TsSortMultiMusicList.m_cUserMusicData_lhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_lhs.m_iMusicIndex);
			TsSortMultiMusicList.m_cUserMusicData_rhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_rhs.m_iMusicIndex);
		}		
		// Grade is read from per-user records looked up by m_iMusicIndex, not from the list item
		// itself. This is why this step runs through the table instead of taking _lhs and _rhs
		// directly.
		iResult	=	CompareByGrade_AscendingOrder(TsSortMultiMusicList.m_cUserMusicData_lhs, TsSortMultiMusicList.m_cUserMusicData_rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 6. Grade까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > NewStatus > HasMusicFile > Extra > Grade(내림차순) > Title(내림차순)  순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByGrade_CheckHasMusicFile_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Both the extra step and the grade step are reversed. Type, new status and download state
		// are not.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, New가 우선 순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Extra 보유 여부로 정렬한다
		iResult	=	CompareByIsExtra_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Grade 정렬
		{
			// * Gard는 UserMusicData에 등록되어 있으므로, 추가적인 조건이 필요하다
			// 5.1 우선 MusicTable이 활성화되어있는지 확인한다
			if(TsSortMultiMusicList.m_cUserMusicTable	==	null)
			{
				TsSortMultiMusicList.m_cUserMusicTable	=	SGT.Table.GetTable<UserMusicTable>() as UserMusicTable;
			}
			
			// 5.2 UserMusicData를 꺼내옴
			TsSortMultiMusicList.m_cUserMusicData_lhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_lhs.m_iMusicIndex);
			TsSortMultiMusicList.m_cUserMusicData_rhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_rhs.m_iMusicIndex);
		}		
		iResult	=	CompareByGrade_DescendingOrder(TsSortMultiMusicList.m_cUserMusicData_lhs, TsSortMultiMusicList.m_cUserMusicData_rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 6. Grade까지 같으면 Title(Descending Order)으로 정렬한다
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// Type > MySong > ActiveSelect > Extra > Grade(오름차순) > RequireCredit > Title(내림차순)  순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByGrade_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// In this variant, cost ranks below grade, unlike the title and difficulty sorts, where
		// cost comes before the sort key.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Extra 보유 여부로 정렬한다
		iResult	=	CompareByIsExtra_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 5. Grade 정렬
		{
			// * Gard는 UserMusicData에 등록되어 있으므로, 추가적인 조건이 필요하다
			// 5.1 우선 MusicTable이 활성화되어있는지 확인한다
			if(TsSortMultiMusicList.m_cUserMusicTable	==	null)
			{
				TsSortMultiMusicList.m_cUserMusicTable	=	SGT.Table.GetTable<UserMusicTable>() as UserMusicTable;
			}
			
			// 5.2 UserMusicData를 꺼내옴
			TsSortMultiMusicList.m_cUserMusicData_lhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_lhs.m_iMusicIndex);
			TsSortMultiMusicList.m_cUserMusicData_rhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_rhs.m_iMusicIndex);
		}		
		iResult	=	CompareByGrade_AscendingOrder(TsSortMultiMusicList.m_cUserMusicData_lhs, TsSortMultiMusicList.m_cUserMusicData_rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 6. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 7. Title(Descending Order)
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > MySong > ActiveSelect > Extra > Grade(내림차순) > RequireCredit > Title(내림차순)  순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByGrade_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// The extra and grade steps are reversed, but cost stays ascending, so cheaper songs still
		// lead among songs with tied grades.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. Type이 같고, MySong이 우선 순위에 있다.
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. ActiveSelect 정렬
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 4. Extra 보유 여부로 정렬한다
		iResult	=	CompareByIsExtra_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 5. Grade 정렬
		{
			// * Gard는 UserMusicData에 등록되어 있으므로, 추가적인 조건이 필요하다
			// 5.1 우선 MusicTable이 활성화되어있는지 확인한다
			if(TsSortMultiMusicList.m_cUserMusicTable	==	null)
			{
				TsSortMultiMusicList.m_cUserMusicTable	=	SGT.Table.GetTable<UserMusicTable>() as UserMusicTable;
			}
			
			// 5.2 UserMusicData를 꺼내옴
			TsSortMultiMusicList.m_cUserMusicData_lhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_lhs.m_iMusicIndex);
			TsSortMultiMusicList.m_cUserMusicData_rhs	=	TsSortMultiMusicList.m_cUserMusicTable.GetUserMusicData(_rhs.m_iMusicIndex);
		}		
		iResult	=	CompareByGrade_DescendingOrder(TsSortMultiMusicList.m_cUserMusicData_lhs, TsSortMultiMusicList.m_cUserMusicData_rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 6. RequireCredit(Require Count) 정렬
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 7. Title(Descending Order)
		iResult	=	CompareByTitle_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// UpdateTime(내림차순) 순으로 Descending 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByUpdateTime(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// This sort ignores type, so songs of different types interleave by update time alone.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		// 1. UpdateTime(Descending Order)
		// 일단 Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		// The descending form puts the newest m_iUpdateTime first. Equal times return 0, with no
		// further tiebreak.
		iResult	=	CompareByUpdateTime_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// Type > NewStatus > Title(오름차순) > Musician(오름차순) 순으로 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByNewStatus(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Title ranks above musician here, the reverse of the musician sorts, and both are
		// ascending.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}

		// 1. 우선적으로 Type을 비교한다
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 2. Null 체크
		iResult	=	CompareByNull_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 2. New가 우선순위에 있다
		iResult	=	CompareByNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 3. Title(Ascending Order)
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		// 4. Musician(Ascending Order)
		iResult	=	CompareByMusician_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// 추가 다운로드 곡 활성화(인덱스 오름차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDownloadIndex_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// This sort skips the null step and places the new flag directly after type, then the
		// download index, then the title.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
	
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//My곡 NEW
		iResult	=	CompareByMySongNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// A lower m_iDownloadIndex comes first among songs with equal type and new flag.
		iResult	=	CompareByDownloadIndex_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	/// <summary>
	/// 추가 다운로드 곡 활성화(인덱스 내림차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByDownloadIndex_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Only the index step is reversed. The title tiebreak stays ascending.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
		
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//My곡 NEW
		iResult	=	CompareByMySongNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		iResult	=	CompareByDownloadIndex_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
				
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}


	/// <summary>
	/// 추가 다운로드 곡 활성화(구매 인덱스 오름차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 오름차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByBuyTimeIndex_CheckHasMusicFile_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// The download state ranks above the purchase index, so every playable song precedes every
		// song that still needs a download, regardless of when it was bought.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
	
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//My곡 NEW
		iResult	=	CompareByMySongNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		//다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// An earlier purchase index comes first among songs in the same download state.
		iResult	=	CompareByBuyTimeIndex_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}
	
	/// <summary>
	/// 추가 다운로드 곡 활성화(구매 인덱스 내림차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 내림차순 정렬 
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByBuyTimeIndex_CheckHasMusicFile_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Only the purchase-index step is reversed. The type, new, download and title rules keep
		// their ascending direction.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
				
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//My곡 NEW
		iResult	=	CompareByMySongNewStatus_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		// 다운로드 상태를 확인한다
		iResult	=	CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByBuyTimeIndex_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}



	/// <summary>
	/// 내 곡(구매 인덱스 오름차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 오름차순 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByBuyTimeIndex_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Owned state, active state and cost all rank above the purchase index, so the purchase
		// order only separates songs that tie on all three.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
	
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//내곡체크
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//곡활성화
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		//해금비용
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		//곡 인덱스
		iResult	=	CompareByBuyTimeIndex_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}
	
	/// <summary>
	/// 내 곡(구매 인덱스 내림차순) > 활성화(인덱스 오름차순) > 리스트 정보(인덱스 오름차순) 순으로 내림차순 정렬
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	public static int	SortByBuyTimeIndex_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Identical to SortByBuyTimeIndex_AscendingOrder except that the purchase index is
		// reversed. The title tiebreak stays ascending.
		int	iResult	=	0;
		if(_lhs==null || _rhs==null)
		{
			return	iResult;
		}
				
		//타입
		iResult	=	CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//내곡체크
		iResult	=	CompareByIsMySong_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		//곡활성화
		iResult	=	CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}

		//해금비용
		iResult	=	CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByBuyTimeIndex_DescendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		iResult	=	CompareByTitle_AscendingOrder(_lhs, _rhs);
		if(iResult!=0)
		{
			return	iResult;
		}
		
		return	iResult;
	}

	
#region Compare Function
	private static int		CompareByNull_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// A null item sorts first. When both are null the first branch wins, so the result is -1
		// rather than 0.
		if(_lhs==null)
		{
			return	-1;
		}
		else if(_rhs==null)
		{
			return	1;
		}
		
		return	0;
	}

	private static int		CompareByNull_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		// Negating the ascending result puts a null item last instead of first. The sort methods
		// reject null items before reaching this step, so here it returns 0.
		return	-1*CompareByNull_AscendingOrder(_lhs, _rhs);
	}


	/// <summary>
	/// DownloadIndex 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByDownloadIndex_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}

		// A lower m_iDownloadIndex sorts first. Equal indexes tie and fall through to the title.
		if(_lhs.m_iDownloadIndex<_rhs.m_iDownloadIndex)
		{
			return	-1;
		}
		else if(_lhs.m_iDownloadIndex>_rhs.m_iDownloadIndex)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// DownloadIndex 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByDownloadIndex_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByDownloadIndex_AscendingOrder(_lhs, _rhs);
	}
	

	/// <summary>
	/// BuyTimeIndex 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByBuyTimeIndex_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// A lower m_iBuyTimeIndex sorts first. Equal indexes tie and fall through to the title.
		if(_lhs.m_iBuyTimeIndex<_rhs.m_iBuyTimeIndex)
		{
			return	-1;
		}
		else if(_lhs.m_iBuyTimeIndex>_rhs.m_iBuyTimeIndex)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// BuyTimeIndex 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByBuyTimeIndex_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByBuyTimeIndex_AscendingOrder(_lhs, _rhs);
	}

	
	/// <summary>
	/// ButtonType 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByPlayble_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// The items compare by the underlying value of m_eButtonType, with the lower value first.
		if(_lhs.m_eButtonType<_rhs.m_eButtonType)
		{
			return	-1;
		}
		else if(_lhs.m_eButtonType>_rhs.m_eButtonType)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// ButtonType 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByPlayble_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByPlayble_AscendingOrder(_lhs, _rhs);
	}

	/// <summary>
	/// Type 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByMusicItemType_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Type compares by the enum's underlying value, with the lower value first. Every public
		// sort uses this ascending form, so the type grouping never reverses in a descending sort.
		if(_lhs.m_eType<_rhs.m_eType)
		{
			return	-1;
		}
		else if(_lhs.m_eType>_rhs.m_eType)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// MusicItemType 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByMusicItemType_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByMusicItemType_AscendingOrder(_lhs, _rhs);
	}


	/// <summary>
	/// Title 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByTitle_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// string.Compare orders a null title before any non-null title. Two null titles compare
		// equal. The comparison is culture-sensitive.
		return	string.Compare(_lhs.m_strTitle, _rhs.m_strTitle);
	}
	/// <summary>
	/// Title 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByTitle_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByTitle_AscendingOrder(_lhs, _rhs);
	}

	private static int		CompareByMusician_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Same null and culture rules as the title comparison: a null musician name sorts first.
		return	string.Compare(_lhs.m_strMusician, _rhs.m_strMusician);
	}
	private static int		CompareByMusician_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByMusician_AscendingOrder(_lhs, _rhs);
	}

	/// <summary>
	/// Difficulty는 상위 3종류가 처리를 담당하고, 나머지 1~2개는 무시한다
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByDifficulty_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Slot 3 is compared first, then 2, then 1. Two songs with equal slot-3 values are
		// separated by slot 2, and only then by slot 1. For example, (3,2,1) = (10,5,1) sorts
		// before (10,6,0).
		if(_lhs.m_iDifficulty_3 < _rhs.m_iDifficulty_3)
		{
			return	-1;
		}
		else if(_lhs.m_iDifficulty_3 > _rhs.m_iDifficulty_3)
		{
			return	1;
		}
		
		if(_lhs.m_iDifficulty_2 < _rhs.m_iDifficulty_2)
		{
			return	-1;
		}
		else if(_lhs.m_iDifficulty_2 > _rhs.m_iDifficulty_2)
		{
			return	1;
		}
		
		if(_lhs.m_iDifficulty_1 < _rhs.m_iDifficulty_1)
		{
			return	-1;
		}
		else if(_lhs.m_iDifficulty_1 > _rhs.m_iDifficulty_1)
		{
			return	1;
		}
		
		return	0;
	}
	/// <summary>
	/// Difficulty 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByDifficulty_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByDifficulty_AscendingOrder(_lhs, _rhs);
	}

	

	/// <summary>
	/// IsExtra 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByIsExtra_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Non-extra items return -1 and sort before extra items in ascending order. The descending
		// variant puts extra items first.
		if(_lhs.bIsExtra==false && _rhs.bIsExtra==true)
		{
			return	-1;
		}
		else if(_lhs.bIsExtra==true && _rhs.bIsExtra==false)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// IsExtra 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByIsExtra_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByIsExtra_AscendingOrder(_lhs, _rhs);
	}
	
	
	/// <summary>
	/// Grade 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByGrade_AscendingOrder(UserMusicData _lhs, UserMusicData _rhs)
	{
		// Either UserMusicData being null makes grades tie. A song with no user record therefore
		// falls through to the next rule instead of being placed above or below graded songs.
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// 1. 익스트라
		if(_lhs.bIsHaveExtra==false && _rhs.bIsHaveExtra==true)
		{
			return	-1;
		}
		else if(_lhs.bIsHaveExtra==true && _rhs.bIsHaveExtra==false)
		{
			return	1;
		}
		
		// 2. 풀콤
		if(_lhs.eMusicComboGrade_4 < _rhs.eMusicComboGrade_4)
		{
			return	-1;
		}
		else if(_lhs.eMusicComboGrade_4 > _rhs.eMusicComboGrade_4)
		{
			return	1;
		}
		
		// 3. 완료(4종류)
		if(_lhs.eMusicCompleteGrade_4 == eGrade.None && _rhs.eMusicCompleteGrade_4!=eGrade.None)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_4 !=eGrade.None && _rhs.eMusicCompleteGrade_4==eGrade.None)
		{
			return	1;
		}
		
		// Among recorded complete grades the comparison is reversed: the larger eGrade value
		// returns -1 and sorts first. This is the opposite of the combo grade rule just above,
		// where the smaller value sorts first. For example, with combo grades equal and complete
		// grades of 3 and 1 (both not None), the side with 3 sorts first.
		if(_lhs.eMusicCompleteGrade_4 > _rhs.eMusicCompleteGrade_4)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_4 < _rhs.eMusicCompleteGrade_4)
		{
			return	1;
		}
		
		// 4. 익스트라를 제외한 풀콤과 완료
		if(_lhs.eMusicComboGrade_3 < _rhs.eMusicComboGrade_3)
		{
			return	-1;
		}
		else if(_lhs.eMusicComboGrade_3 > _rhs.eMusicComboGrade_3)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_3 == eGrade.None && _rhs.eMusicCompleteGrade_3!=eGrade.None)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_3!=eGrade.None && _rhs.eMusicCompleteGrade_3==eGrade.None)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_3 > _rhs.eMusicCompleteGrade_3)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_3 < _rhs.eMusicCompleteGrade_3)
		{
			return	1;
		}
		
		// 5. 나쁨 3종류의 Combo/Complete 비교
		if(_lhs.eMusicComboGrade_2 < _rhs.eMusicComboGrade_2)
		{
			return	-1;
		}
		else if(_lhs.eMusicComboGrade_2 > _rhs.eMusicComboGrade_2)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_2==eGrade.None && _rhs.eMusicCompleteGrade_2!=eGrade.None)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_2!=eGrade.None && _rhs.eMusicCompleteGrade_2==eGrade.None)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_2 > _rhs.eMusicCompleteGrade_2)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_2 < _rhs.eMusicCompleteGrade_2)
		{
			return	1;
		}
		
		// 6. 나쁨 2종류의 Combo/Complete 비교
		if(_lhs.eMusicComboGrade_1 < _rhs.eMusicComboGrade_1)
		{
			return	-1;
		}
		else if(_lhs.eMusicComboGrade_1 > _rhs.eMusicComboGrade_1)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_1==eGrade.None && _rhs.eMusicCompleteGrade_1!=eGrade.None)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_1!=eGrade.None && _rhs.eMusicCompleteGrade_1==eGrade.None)
		{
			return	1;
		}
		
		if(_lhs.eMusicCompleteGrade_1 > _rhs.eMusicCompleteGrade_1)
		{
			return	-1;
		}
		else if(_lhs.eMusicCompleteGrade_1 < _rhs.eMusicCompleteGrade_1)
		{
			return	1;
		}

		return	0;
	}
	/// <summary>
	/// Grade 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByGrade_DescendingOrder(UserMusicData _lhs, UserMusicData _rhs)
	{
		// Negating the ascending result flips every tier at once, including the None-first and
		// larger-first complete-grade rules. A tie of 0 stays 0.
		return	-1*CompareByGrade_AscendingOrder(_lhs, _rhs);
	}
	
	
	/// <summary>
	/// UpdateTime 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByUpdateTime_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// An older m_iUpdateTime sorts first here. The public update-time sort uses the negated
		// form, so the newest song comes first.
		if(_lhs.m_iUpdateTime < _rhs.m_iUpdateTime)
		{
			return	-1;
		}
		else if(_lhs.m_iUpdateTime > _rhs.m_iUpdateTime)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// UpdateTime 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByUpdateTime_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByUpdateTime_AscendingOrder(_lhs, _rhs);
	}


	/// <summary>
	/// NewStatus 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByNewStatus_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// A song whose m_bMySongNewStatus is true returns -1 and sorts first. The flag read here
		// is the same one used by the MySong NewStatus comparison.
		if(_lhs.m_bMySongNewStatus==true && _rhs.m_bMySongNewStatus==false)
		{
			return	-1;
		}
		else if(_lhs.m_bMySongNewStatus==false && _rhs.m_bMySongNewStatus==true)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// NewStatus 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByNewStatus_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByNewStatus_AscendingOrder(_lhs, _rhs);
	}

	
	/// <summary>
	/// MySong NewStatus 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByMySongNewStatus_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// The true flag sorts first, so new songs lead their type group in the download-order and
		// purchase-order sorts.
		if(_lhs.m_bMySongNewStatus==true && _rhs.m_bMySongNewStatus==false)
		{
			return	-1;
		}
		else if(_lhs.m_bMySongNewStatus==false && _rhs.m_bMySongNewStatus==true)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// MySong NewStatus 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByMySongNewStatus_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByMySongNewStatus_AscendingOrder(_lhs, _rhs);
	}

	
	/// <summary>
	/// 다운로드 상태
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByHasMusicFile_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}

		// A song loaded as a Resource counts as having its music file even when m_bHasMusicFile is
		// false, so built-in songs always group with downloaded songs ahead of songs that are not
		// yet downloaded.
		bool	bLhsHasMusicFile	=	_lhs.m_eMusicLoadType==eMusicLoadType.Resource || true==_lhs.m_bHasMusicFile;
		bool	bRhsHasMusicFile	=	_rhs.m_eMusicLoadType==eMusicLoadType.Resource || true==_rhs.m_bHasMusicFile;
		
		// Songs that have their file return -1 and sort first. Two downloaded songs, or two
		// missing ones, tie at 0 and are ordered by the next rule.
		if(bLhsHasMusicFile==true && bRhsHasMusicFile==false)
		{
			return	-1;
		}
		else if(bLhsHasMusicFile==false && bRhsHasMusicFile==true)
		{
			return	1;
		}

		return	0;
	}
	/// <summary>
	/// HasMusicFile 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByHasMusicFile_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByHasMusicFile_AscendingOrder(_lhs, _rhs);
	}

	
	/// <summary>
	/// IsMySong 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByIsMySong_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Owned songs, where m_bIsMySong is true, return -1 and sort ahead of songs that are not
		// owned.
		if(_lhs.m_bIsMySong==true && _rhs.m_bIsMySong==false)
		{
			return	-1;
		}
		else if(_lhs.m_bIsMySong==false && _rhs.m_bIsMySong==true)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// IsMySong 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByIsMySong_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByIsMySong_AscendingOrder(_lhs, _rhs);
	}

	
	/// <summary>
	/// ActiveSelect 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByActiveSelect_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// Songs with m_activeSelect set return -1 and sort ahead of inactive ones.
		if(_lhs.m_activeSelect==true && _rhs.m_activeSelect==false)
		{
			return	-1;
		}
		else if(_lhs.m_activeSelect==false && _rhs.m_activeSelect==true)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// ActiveSelect 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByActiveSelect_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByActiveSelect_AscendingOrder(_lhs, _rhs);
	}
	
	
	/// <summary>
	/// RequireCredit 오름차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByRequireCredit_AscendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		if(_lhs==null || _rhs==null)
		{
			return	0;
		}
		
		// A lower m_requireCredit sorts first. Every sort here calls only the ascending form, so
		// cheaper songs lead even in the descending sorts.
		if(_lhs.m_requireCredit < _rhs.m_requireCredit)
		{
			return	-1;
		}
		else if(_lhs.m_requireCredit > _rhs.m_requireCredit)
		{
			return	1;
		}
		else
		{
			// 0
		}
		
		return	0;
	}
	/// <summary>
	/// RequireCredit 내림차순
	/// </summary>
	/// <param name="_lhs"></param>
	/// <param name="_rhs"></param>
	/// <returns></returns>
	private static int		CompareByRequireCredit_DescendingOrder(TsMusicItemData _lhs, TsMusicItemData _rhs)
	{
		return	-1*CompareByRequireCredit_AscendingOrder(_lhs, _rhs);
	}

#endregion Compare Function

	/// <summary>
	/// Static for the lifetime of the program and shared by every sort method that ranks by grade.
	/// It is filled lazily on first use.
	/// </summary>
	private static UserMusicTable	m_cUserMusicTable	=	null;
	
	// 속도 향상을 위해서 자주 사용하는 변수들을 static화
	private static UserMusicData	m_cUserMusicData_lhs;
	private static UserMusicData	m_cUserMusicData_rhs;

};	// TsSortMultiMusicList
