using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Slide-in/out of a panel: Close slides it out for m_fTime seconds, then calls onClosed, which hides
/// the panel.
/// </summary>
public class TsUIPopupInOutPosition : MonoBehaviour
{
	[SerializeField] float m_fTime = 0.3f;

	public void Close(Action _onClosed)
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(CoClose(_onClosed));
		}
	}

	IEnumerator CoClose(Action _onClosed)
	{
		yield return new WaitForSeconds(m_fTime);

		if (null != _onClosed)
		{
			_onClosed();
		}
	}
}
