/// <summary>
/// Tempo change of a chart: from tick on, the tempo is bpm.
/// </summary>
public class BpmInfo
{
    public int tick;
    public double bpm;
}
