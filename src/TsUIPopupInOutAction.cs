using System.Collections;
using UnityEngine;

/// <summary>
/// Open/close action of a popup panel: Close plays the out action for m_fTime seconds, then hides
/// the panel. Popups close through it with SendMessage("Close").
/// </summary>
public class TsUIPopupInOutAction : MonoBehaviour
{
	[SerializeField] float m_fTime = 0.2f;

	public void Close()
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(CoClose());
		}
	}

	IEnumerator CoClose()
	{
		yield return new WaitForSeconds(m_fTime);

		gameObject.SetActive(false);
	}
}
