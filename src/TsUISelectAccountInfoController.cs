/*
 * Shows one account's summary on a card. SetSelectAccount keeps the passed data object and pushes
 * its country and counts into the flag sprite and the four labels, using one private setter per
 * widget. Each setter asserts that its widget is assigned before writing, so a missing inspector
 * reference shows up in development builds.
 */
using UnityEngine;

// ================================================================
/// <summary>
///	TsUISelectAccountInfoController.
/// </summary>
// ================================================================
public class TsUISelectAccountInfoController : MonoBehaviour 
{
	#region Variables.

	/// <summary> 국가 국기. </summary>
	public UISprite		m_spriteCountryFlag;

	/// <summary> 유저 음원 개수. </summary>
	public UILabel		m_labelUserMusicCount;

	/// <summary> 유저 메달 획득 개수. </summary>
	public UILabel		m_labelUserMedalCount_Gold;
	public UILabel		m_labelUserMedalCount_Silver;
	public UILabel		m_labelUserMedalCount_Bronze;

	/// <summary> 선택 된 계정 정보. </summary>
	private TsSelectAccountData		m_cSelectedAccountData;

	#endregion Variables.


	#region Start / Update

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{
	
	}

	#endregion Start / Update


	#region Public Method.

	/// <summary>
	/// The data object is stored by reference, not copied. The widgets show its values as of this
	/// call, and later changes to its fields appear only after this method is called again.
	/// </summary>
	public void		SetSelectAccount(ref TsSelectAccountData _cSelectedAccountData)
	{
		m_cSelectedAccountData	= _cSelectedAccountData;

		SetCountryFlag(m_cSelectedAccountData.m_eCountryFlag);
		SetUserMusicCount(m_cSelectedAccountData.m_iUserMusicCount);
		SetUserMedalCount_Gold(m_cSelectedAccountData.m_iUserMedalCount_Gold);
		SetUserMedalCount_Silver(m_cSelectedAccountData.m_iUserMedalCount_Silver);
		SetUserMedalCount_Bronze(m_cSelectedAccountData.m_iUserMedalCount_Bronze);
	}

	#endregion Public Method.


	#region Private Method.

	private void		SetCountryFlag(eCountry _eCountry)
	{
		Debug.Assert( null != m_spriteCountryFlag );

		// The sprite name is the enum member's name, so eCountry.KR selects the sprite named "KR".
		m_spriteCountryFlag.spriteName = string.Format("{0}", _eCountry.ToString());
	}

	private void		SetUserMusicCount(int _UserMusicCount)
	{
		Debug.Assert( null != m_labelUserMusicCount );

		// The count is written as a plain number with no digit grouping, so 1234 shows as "1234".
		m_labelUserMusicCount.text = string.Format("{0}", _UserMusicCount);
	}

	private void		SetUserMedalCount_Gold(int _UserMedalCount_Gold)
	{
		Debug.Assert( null != m_labelUserMedalCount_Gold );

		m_labelUserMedalCount_Gold.text = string.Format("{0}", _UserMedalCount_Gold);
	}

	private void		SetUserMedalCount_Silver(int _UserMedalCount_Silver)
	{
		Debug.Assert( null != m_labelUserMedalCount_Silver );

		m_labelUserMedalCount_Silver.text = string.Format("{0}", _UserMedalCount_Silver);
	}

	private void		SetUserMedalCount_Bronze(int _UserMedalCount_Bronze)
	{
		Debug.Assert( null != m_labelUserMedalCount_Bronze );

		m_labelUserMedalCount_Bronze.text = string.Format("{0}", _UserMedalCount_Bronze);
	}

	#endregion Private Method.
}
