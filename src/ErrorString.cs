/// <summary>
/// Value type that wraps one public error string, set through its constructor.
/// </summary>
public struct ErrorString
{
	public ErrorString(string str)
	{
		this.error = str;
	}

	public string error;
}
