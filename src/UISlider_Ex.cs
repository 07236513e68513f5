/// <summary>
/// Slider of the sync settings. It behaves as the plain NGUI slider; the settings screen sets its
/// value from the saved sync and hears changes through the slider's change callback.
/// </summary>
public class UISlider_Ex : UISlider
{
}
