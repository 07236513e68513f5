/*
 * Plays the title BGM and fills a progress bar over m_fProgressValue seconds. It then sends the
 * player to the patch or country-selection scene. A UI event can route at once instead, and
 * MoveNextScene stops the bar coroutine so routing happens only once.
 */
using UnityEngine;

public class TsUITitleManagerSGT : TsMonoSingleton<TsUITitleManagerSGT>
{
	// Editor에서 할당
	public UISlider						m_sliderProgress;
	public UILabel						m_labelProgress;

	/// <summary>
	/// Seconds for the bar to fill. With 2, fValue grows by 0.5 per second and the bar is full
	/// after about 2s.
	/// </summary>
	public float						m_fProgressValue = 1f;				// 진행바 속도
	private bool						m_bCheckRegisterAPI;

	public override void OnInitialize()
	{
	}

	public override void OnFinalize()
	{
	}

	private System.Collections.IEnumerator Start()
	{
		PlaySound();
		yield return StartCoroutine(StartNextProgress());
	}

    private void OnEnable()
    {
        SGT.Analytics.LogScreen("Title", string.Empty, string.Empty);
    }

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private System.Collections.IEnumerator StartNextProgress()
	{
		float fValue = 0;

		SetProgress(0);

		while (true)
		{
			// The exit test reads the slider's value, not fValue.
			if (m_sliderProgress.value >= 1f)
			{
				break;
			}

			fValue += UnityEngine.Time.deltaTime * (1f / m_fProgressValue);

			SetProgress(fValue);

			yield return null;
		}

		MoveNextScene();
	}

	private void SetProgress(float _fValue)
	{
		m_sliderProgress.value = _fValue;
		SetProgressLabel(_fValue);
	}

	private void SetProgressLabel(float _fValue)
	{
		// Truncates toward zero, so 0.456 shows "45%".
		m_labelProgress.text = string.Format("{0}%", (int)(_fValue * 100));
	}

	private void MoveNextScene()
	{
		SetProgress(1);
		// When the UI event triggers this, stopping coroutines ends StartNextProgress so it cannot
		// call MoveNextScene again.
		StopAllCoroutines();

		Debug.LogFormat("[Country] {0} [RegisteredUser] {1}", SGT.Global.Country, SGT.API.RegisteredUser);

		// With Server tables, a known country or a registered user goes to the patch scene.
		// Otherwise, with a known country it goes to the patch scene. When there is neither,
		// online players pick a country and offline players go to the patch scene.
		switch(SGT.Global.TableLoadType)
		{
			// 서버에서 받아오는 경우
			case eTableLoadType.Server:
				{
					if (SGT.Global.Country != eCountry.NONE || SGT.API.RegisteredUser)
					{
						SGT.Scene.RunTitleToPatch();
					}
					else
					{
						if (!SGT.Global.UseOfflineMode)
						{ 
							SGT.Scene.RunTitleToSelectCountry();
						}
						else
						{
							SGT.Scene.RunTitleToPatch();
						}
					}
				}
				break;
			default:
				{
					if (SGT.Global.Country != eCountry.NONE)
					{
						SGT.Scene.RunTitleToPatch();
					}
					else
					{
						if (!SGT.Global.UseOfflineMode)
						{
							SGT.Scene.RunTitleToSelectCountry();
						}
						else
						{
							SGT.Scene.RunTitleToPatch();
						}
					}
				}
				break;
		}
	}

	private void GoToSelectCountryScene()
	{
		SGT.Scene.RunTitleToSelectCountry();
	}

	private void GoToPatchScene()
	{
		SGT.Scene.RunTitleToPatch();
	}

    public void PlaySound()
    {
		SGT.Sound.PlaySoundMainBGM(eSoundID.SoundMainBGM_bgm_title_narr, true, 1f);
    }

    public void OnUIEventGoToNextScene()
	{
		Debug.Log("OnUIEventGoToNextScene()");
		MoveNextScene();
	}
}
