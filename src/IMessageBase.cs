/// <summary>
/// A tab of a menu screen that the screen refreshes when its data changed.
/// </summary>
public interface IMessageBase
{
	void Refresh();
}
