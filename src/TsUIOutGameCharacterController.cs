using System;
using UnityEngine;

/// <summary>
/// One character button of the character grid. A tap raises OnClickCharacterEvent with its
/// character; the grid's "SelectCharacter" message marks the button of the chosen character.
/// </summary>
public class TsUIOutGameCharacterController : MonoBehaviour
{
	/// <summary>
	/// Static, so a listener must remove itself when it is disabled.
	/// </summary>
	public static event Action<eCharacter> OnClickCharacterEvent;

	[SerializeField] eCharacter m_eCharacter = eCharacter.None;
	[SerializeField] GameObject m_goSelected = null;

	void SelectCharacter(eCharacter _eCharacter)
	{
		m_goSelected.SetActive(m_eCharacter == _eCharacter);
	}

	public void OnUIEventClick()
	{
		if (null != OnClickCharacterEvent)
		{
			OnClickCharacterEvent(m_eCharacter);
		}
	}
}
