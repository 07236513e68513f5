/*
 * Loading screen that mirrors a 0 to 1 progress value on a slider and a truncated percent label.
 * SetTimeProgress also reports true once the value reaches 1.
 */
using UnityEngine;

public class TsUILoadingManager : MonoBehaviour
{
	public UISlider      m_sliderLoading;
	public UILabel       m_labelProgress;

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
