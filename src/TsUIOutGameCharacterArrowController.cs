using UnityEngine;

/// <summary>
/// The previous/next arrows of the character list: the first character hides the previous arrow,
/// the last one hides the next arrow.
/// </summary>
public class TsUIOutGameCharacterArrowController : MonoBehaviour
{
	public enum eArrow
	{
		First,
		Middle,
		Last,
	}

	[SerializeField] GameObject m_goArrowPrev = null;
	[SerializeField] GameObject m_goArrowNext = null;

	public void SetArrow(eArrow _eArrow)
	{
		m_goArrowPrev.SetActive(eArrow.First != _eArrow);
		m_goArrowNext.SetActive(eArrow.Last != _eArrow);
	}
}
