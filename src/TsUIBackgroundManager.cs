/*
 * Forwards close requests as a Close message to this GameObject's scripts; a missing receiver is
 * not an error.
 */
using UnityEngine;

public class TsUIBackgroundManager : MonoBehaviour
{
	void Start()
	{
	}

	void OnEnable()
	{
		Initialize();
	}

	void OnDisable()
	{
	}

	private void Initialize()
	{
	}

	public void OnClose()
	{
		gameObject.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
	}

	public void OnUIEventClose()
	{
		Debug.Log("OnUIEventClose()");
		OnClose();
	}
}
