using UnityEngine;

/// <summary>
/// The Patch scene's view: the progress bar that TsPatchManagerSGT moves while it loads tables,
/// logs in and downloads.
/// </summary>
public class TsUIPatchManagerSGT : TsMonoSingleton<TsUIPatchManagerSGT>
{
	// Editor에서 할당
	public UISlider						m_sliderProgress;
	public UILabel						m_labelProgress;

	public override void OnInitialize()
	{
	}

	public override void OnFinalize()
	{
	}

	public void SetProgress(float _fValue)
	{
		m_sliderProgress.value = _fValue;
		// Truncated, so 0.999 shows "99%".
		m_labelProgress.text = string.Format("{0}%", (int)(_fValue * 100));
	}
}
