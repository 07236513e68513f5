using UnityEngine;

/// <summary>
/// A short message over the screen: Push shows the text, which hides again after m_fShowTime
/// seconds; a newer message replaces the shown one and starts the time again.
/// </summary>
public class TsUIToast : MonoBehaviour
{
	[SerializeField] UILabel m_labelMessage = null;
	[SerializeField] float m_fShowTime = 2f;

	public void Push(string _strMessage)
	{
		m_labelMessage.text = _strMessage;
		gameObject.SetActive(true);

		CancelInvoke("Hide");
		Invoke("Hide", m_fShowTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
