/*
 * Supplies comparison functions that return -1, 0 or 1 for ordering TsAvatarItemData lists, in the
 * shape List.Sort accepts. Each public sorter runs a chain of private comparers and returns the
 * first nonzero result, so later keys only break ties. The Descending variants negate their
 * Ascending counterparts.
 */
using UnityEngine;

public class TsSortAvatarList
{
    // Avatar
    public static int SortByIndex_AscendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        int iResult = 0;
        // A null argument on either side returns 0 here, so a null entry compares equal to every
        // item, and the null step below only ever sees two non-null items.
        if (null == _lhs || null == _rhs)
        {
            return iResult;
        }

        iResult = TsSortAvatarList.CompareByNull_DescendingOrder(_lhs, _rhs);
        if (0 != iResult)
        {
            return iResult;
        }

        iResult = TsSortAvatarList.CompareByIndex_AscendingOrder(_lhs, _rhs);
        if (0 != iResult)
        {
            return iResult;
        }

        return iResult;
    }

    public static int SortByAvatarPurchaseType_AscendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        int iResult = 0;
        if (null == _lhs || null == _rhs)
        {
            return iResult;
        }

        iResult = TsSortAvatarList.CompareByNull_DescendingOrder(_lhs, _rhs);
        if (0 != iResult)
        {
            return iResult;
        }

        // Purchase types compare by their underlying enum values, and equal types fall through to
        // the index as a tiebreak: two GP items with iIndex 7 and 2 return 1, putting 2 first.
        iResult = TsSortAvatarList.CompareByAvatarPurchaseType_AscendingOrder(_lhs, _rhs);
        if (0 != iResult)
        {
            return iResult;
        }

        iResult = TsSortAvatarList.CompareByIndex_AscendingOrder(_lhs, _rhs);
        if (0 != iResult)
        {
            return iResult;
        }

        return iResult;
    }

    private static int CompareByNull_AscendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        // lhs is checked first, so two nulls also return -1; in this ascending form a null lhs
        // sorts before a non-null one.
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

    private static int CompareByNull_DescendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        // Negation flips the order so non-null items come before nulls.
        return -1 * TsSortAvatarList.CompareByNull_AscendingOrder(_lhs, _rhs);
    }

    private static int CompareByIndex_AscendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        if (null == _lhs || null == _rhs)
        {
            return 0;
        }

        if (_lhs.iIndex < _rhs.iIndex)
        {
            return -1;
        }

        if (_lhs.iIndex > _rhs.iIndex)
        {
            return 1;
        }

        return 0;
    }

    private static int CompareByIndex_DescendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        return -1 * TsSortAvatarList.CompareByIndex_AscendingOrder(_lhs, _rhs);
    }

    private static int CompareByAvatarPurchaseType_AscendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        if (null == _lhs || null == _rhs)
        {
            return 0;
        }

        if (_lhs.avatarPurchaseType < _rhs.avatarPurchaseType)
        {
            return -1;
        }

        if (_lhs.avatarPurchaseType > _rhs.avatarPurchaseType)
        {
            return 1;
        }

        return 0;
    }

    private static int CompareByAvatarPurchaseType_DescendingOrder(TsAvatarItemData _lhs, TsAvatarItemData _rhs)
    {
        return -1 * TsSortAvatarList.CompareByAvatarPurchaseType_AscendingOrder(_lhs, _rhs);
    }
}
