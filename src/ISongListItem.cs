/// <summary>
/// A row of a song list.
/// </summary>
public interface ISongListItem
{
}
