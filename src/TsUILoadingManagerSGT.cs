/*
 * Singleton loading overlay with two panels, loading and background, that share one UI camera.
 * Enabling it hides the loading panel. Progress values update a slider and a whole-percent label.
 */
using UnityEngine;

public class TsUILoadingManagerSGT : TsMonoSingleton<TsUILoadingManagerSGT>
{
	public GameObject m_goUICamera;

	public GameObject m_panelLoading;
	public UISlider   m_sliderLoading;
	public UILabel    m_labelProgress;

	public GameObject m_panelBackground;

	public override void OnInitialize()
	{
	}

	public override void OnFinalize()
	{
	}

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
		// The camera stays on here only if the background panel is already active.
		ActivateLoading(false);
	}

	public void ActivateLoading(bool _bActive)
	{
		// Both methods toggle the same camera. The camera stays on while either panel is active.
		TsUtil.Activate(m_goUICamera, _bActive || (m_panelBackground != null && m_panelBackground.activeSelf));
		TsUtil.Activate(m_panelLoading, _bActive);
	}

	public void ActivateBackground(bool _bActive)
	{
	    // The other panel's state is read before this panel is toggled, so hiding the background
	    // while loading is active keeps the camera on.
	    TsUtil.Activate(m_goUICamera, _bActive || (m_panelLoading != null && m_panelLoading.activeSelf));
		TsUtil.Activate(m_panelBackground, _bActive);
	}

	public void SetProgress(float _fValue)
	{
		SetLoading(_fValue);
	}

	public bool SetTimeProgress(float _fValue)
	{
		SetLoading(_fValue);

		if(_fValue < 1.0f)	return false;

		return true;
	}

	private void SetLoading(float _fValue)
	{
        m_sliderLoading.value = _fValue;

        SetProgressLabel(_fValue);
	}

    private void SetProgressLabel(float _fValue)
    {
        m_labelProgress.text = string.Format("{0}%", (int)(_fValue * 100.0f));
    }

    public void OnCompleteLoadScene()
    {
    }
}
