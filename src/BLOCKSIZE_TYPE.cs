/// <summary>
/// File counts passed to TsCacheFileManager.IsAvailableDiskMemory, which reserves 10 MB a file.
/// </summary>
public static class BLOCKSIZE_TYPE
{
    /// <summary>
    /// One song.
    /// </summary>
    public const int NORMAL = 1;
}
