using UnityEngine;

// ================================================================
/// <summary>
///	TsUISelectCountryItemController.
/// </summary>
// ================================================================
public class TsUISelectCountryItemController : MonoBehaviour 
{
	#region Variables.

	/// <summary> 국가 이미지. </summary>
	public UISprite		m_spriteCountryFlag;
	
	/// <summary> 국가 이름. </summary>
	public UILabel		m_labelCountryName;

	/// <summary> 선택 off. </summary>
	public GameObject	m_goNonSelect;

	/// <summary> 선택 on. </summary>
	public GameObject	m_goSelect;

	/// <summary> Item 정보. </summary>
	private TsSelectCountryItemData		m_cTsSelectCountryItemData;
	
	#endregion Variables.
	
	
	#region Start / Update

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{
	
	}

	#endregion Start / Update


	#region MonoBehavior Life Cycle.

	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
		// Clears the item when it is scrolled out or hidden. Until SetInfo is called again,
		// selecting it passes a null item on.
		m_cTsSelectCountryItemData = null;
	}

	#endregion MonoBehavior Life Cycle.


	#region Public Function.

	public void SetInfo(TsSelectCountryItemData _cSelectCountryItemData)
	{
		m_cTsSelectCountryItemData = _cSelectCountryItemData;
		
		// The flag is taken from the enum, not from the item's flag string; both give the same
		// member name.
		SetCountryFlag(_cSelectCountryItemData.m_eCountry);
		SetCountryName(_cSelectCountryItemData.m_strCountryName);

		// Every reused row starts in the unpressed state, so a highlight from an earlier press
		// does not carry over.
		ActivateSelect(false);
	}

	#endregion Public Function.
	

	#region Private Function.
	
	/// <summary>  
	/// 국기 표시.
	/// </summary>
	private void SetCountryFlag(eCountry _eCountry)
	{		
		m_spriteCountryFlag.spriteName = string.Format("{0}", _eCountry);
	}	
	
	/// <summary>  
	/// 국가 이름 표시.
	/// </summary>
	private void SetCountryName(string _strName)
	{
		// The [b] tags are NGUI bold markup, so the label needs encoding turned on for the name to
		// appear bold.
		m_labelCountryName.text = string.Format( "[b]{0}[/b]", _strName );
	}

	/// <summary>
	/// 선택 / 비 선택 활성화.
	/// </summary>
	private void	ActivateSelect(bool _bActive)
	{
		Debug.Assert( null != m_goSelect );
		Debug.Assert( null != m_goNonSelect );

		TsUtil.Activate(m_goSelect, _bActive);
		TsUtil.Activate(m_goNonSelect, !_bActive);
	}
	
	#endregion Private Function.
	
	
	#region Event.
	
	/// <summary>
	/// 선택 이벤트.
	/// </summary>
	private void OnEventSelect()
	{
		SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_btn_common, 1f);

		// Passes this row's own stored item, so the data shown in the popup and later saved is the
		// row's object.
		SGT.UISelectCountry.OnEventSelectCountry(ref m_cTsSelectCountryItemData);
	}
	
	#endregion Event.
	
	
	#region UI Event.
	
	/// <summary>
	/// 선택 이벤트 핸들러.
	/// </summary>
	public void OnUIEventSelect()
	{
		Debug.Log( "OnUIEventSelect()" );

		OnEventSelect();
	}
	
	public void OnUIEventPress()
	{
		ActivateSelect(true);
	}
	
	public void OnUIEventRelease()
	{
		ActivateSelect(false);
	}

	#endregion UI Event.
}
