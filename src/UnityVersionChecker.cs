/*
 * Component that compares the running engine version with a fixed expected version string. On a
 * match, Start disables the component, so OnGUI stops being called. On a mismatch, Start builds
 * warning messages, logs the console message ten times as errors and sets a flag. That flag makes
 * OnGUI draw the warning label, stepping its colour through a fixed list about once per second.
 */
using System;
using UnityEngine;

public class UnityVersionChecker : MonoBehaviour
{
	private void Start()
	{
		Debug.Log("Version of the runtime: " + Application.unityVersion);
		// Only an exactly equal version string counts as a match; any other runtime version leads
		// to the warning path.
		if (this.m_strCurrentVersion.CompareTo(Application.unityVersion) == 0)
		{
			base.enabled = false;
		}
		else
		{
			this.m_strConsoleMessage = string.Format("현재 유니티의 버전이 '{0}' 으로, 팀에서 사용하는 버전과 맞지 않습니다. \n유니티 {1} 버전으로 설치해 주세요!!", Application.unityVersion, this.m_strCurrentVersion);
			this.m_strGUIMessage = string.Format("현재 유니티의 버전이 '{0}' 으로, \n팀에서 사용하는 버전과 맞지 않습니다. \n유니티 {1} 버전으로 설치해 주세요!!", Application.unityVersion, this.m_strCurrentVersion);
			this.m_bIsDifferent = true;
			for (int i = 0; i < 10; i++)
			{
				Debug.LogError(this.m_strConsoleMessage);
			}
		}
	}

	private void OnGUI()
	{
		if (this.m_bIsDifferent)
		{
			this.m_iOldTime = this.m_iCurrentTime;
			this.m_iCurrentTime = (int)Time.time;
			// Time.time is truncated to whole seconds, so the colour steps on the first OnGUI call
			// of each new second.
			if (this.m_iOldTime != this.m_iCurrentTime && this.m_listColor != null)
			{
				if (this.m_iColorCount < this.m_listColor.Length)
				{
					this.m_currentColor = this.m_listColor[this.m_iColorCount];
					this.m_iColorCount++;
				}
				else
				{
					// The wrap uses up a step of its own and leaves the colour unchanged for that
					// second, so with ten colours one full cycle takes eleven seconds.
					this.m_iColorCount = 0;
				}
			}
			GUI.color = this.m_currentColor;
			GUI.Label(new Rect(150f, 150f, 400f, 400f), this.m_strGUIMessage);
		}
	}

	private string m_strCurrentVersion = "4.3.4f1";

	private bool m_bIsDifferent;

	private Color[] m_listColor = new Color[]
	{
		Color.black,
		Color.blue,
		Color.cyan,
		Color.gray,
		Color.green,
		Color.grey,
		Color.magenta,
		Color.red,
		Color.white,
		Color.yellow
	};

	private Color m_currentColor = Color.white;

	private string m_strConsoleMessage;

	private string m_strGUIMessage;

	private int m_iColorCount;

	private int m_iOldTime;

	private int m_iCurrentTime;
}
