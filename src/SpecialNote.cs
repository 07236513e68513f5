/// <summary>
/// Cymbal note of a chart: line 0 or 1, time in ms and the chart's attr value.
/// </summary>
public class SpecialNote
{
    public int line;
    public int time;
    public int attr;
}
