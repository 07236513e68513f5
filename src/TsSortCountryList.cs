/// <summary>
/// Comparison helpers for countries in the Comparison&lt;T&gt; shape, so they can be passed to
/// List.Sort.
/// </summary>
public class TsSortCountryList
{
	/// <summary>
	/// Most gold medals first, then silver, then bronze, then the eCountry order.
	/// </summary>
	public static int SortByMedal(CountryData _lhs, CountryData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}

		int iResult = _rhs.iTotalCount_GoldMedal.CompareTo(_lhs.iTotalCount_GoldMedal);
		if (0 != iResult)
		{
			return iResult;
		}

		iResult = _rhs.iTotalCount_SilverMedal.CompareTo(_lhs.iTotalCount_SilverMedal);
		if (0 != iResult)
		{
			return iResult;
		}

		iResult = _rhs.iTotalCount_BronzeMedal.CompareTo(_lhs.iTotalCount_BronzeMedal);
		if (0 != iResult)
		{
			return iResult;
		}

		return ((int)_lhs.eCountryType).CompareTo((int)_rhs.eCountryType);
	}
}
