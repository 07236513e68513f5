/// <summary>
/// A list row that is filled from a data item together with a second value (for example a title).
/// </summary>
public interface ITsItemSetting<T1, T2>
{
}
