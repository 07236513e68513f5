
/// <summary>
/// Mutable generic pair with public fields; the parameterless constructor and Initialize reset both
/// fields to their type defaults.
/// </summary>
public class TsPair<T1, T2>
{
	public T1 Value1;

	public T2 Value2;

	public TsPair()
	{
		this.Initialize();
	}

	public TsPair(T1 _Value1, T2 _Value2)
	{
		this.Value1 = _Value1;
		this.Value2 = _Value2;
	}

	public void Initialize()
	{
		this.Value1 = default(T1);
		this.Value2 = default(T2);
	}
}
