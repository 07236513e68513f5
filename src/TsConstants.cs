/// <summary>
/// Layout constants of the client's UI lists.
/// </summary>
public static class TsConstants
{
    /// <summary>
    /// Packages per row of the store package list; each row controller shows three.
    /// </summary>
    public const int NUMBER_OF_COLUMNS_STORE_PACKAGE_LIST = 3;
}
