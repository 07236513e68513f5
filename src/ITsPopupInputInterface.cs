/// <summary>
/// A popup that takes one input before it opens; the popup managers hand it over through SetInfo
/// before SetPopup shows the popup.
/// </summary>
public interface ITsPopupInputInterface<T>
{
	void SetInfo(T info);
}
