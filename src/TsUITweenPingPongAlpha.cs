/// <summary>
/// Blinks a widget: its alpha goes from m_fFrom to m_fTo in m_fTime seconds and back, until
/// InitTweenAlpha or the object is hidden.
/// </summary>
public class TsUITweenPingPongAlpha : TsUITweenAlpha
{
	public void StartTweenPingPongAlpha()
	{
		InitTweenAlpha();
		StartCoroutine(CoTween(true));
	}
}
