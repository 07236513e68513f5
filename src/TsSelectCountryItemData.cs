using UnityEngine;

/// <summary>
/// TsSelectCountryItemData.
/// </summary>
public class TsSelectCountryItemData
{
	/// <summary> 클래스 인덱스. </summary>
	public int	m_iIndex = 0;

	/// <summary> 국가. </summary>
	public eCountry		m_eCountry;

	/// <summary>  국기 텍스쳐. </summary>
	public string		m_strCountryFlag = string.Empty;

	/// <summary>  국가 명. </summary>
	public string		m_strCountryName = string.Empty;


	public TsSelectCountryItemData()
	{
		
	}

	/// <summary>
	/// 국가 정보로 초기화.
	/// </summary>
	public TsSelectCountryItemData(eCountry _eCountry, string _strCountryName)
	{
		m_eCountry = _eCountry;
		// The flag sprite name is the enum member name, for example eCountry.AU gives "AU".
		m_strCountryFlag = m_eCountry.ToString();
		m_strCountryName = _strCountryName;
	}
}
