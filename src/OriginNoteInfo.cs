/// <summary>
/// Note read from a chart before it is laid out: time in ms, color its kind, num its index in its
/// track. Charts are sorted by time.
/// </summary>
public class OriginNoteInfo
{
    public float time;
    public int color;
    public int num;
}
