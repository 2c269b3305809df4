namespace LansaVan.Analytics
{
    /// <summary>
    /// The level of the SDK's log messages. The order matters: the native library passes a level
    /// as its int value.
    /// </summary>
    public enum DTDLogLevel
    {
        Unknown,
        No,
        Debug,
        Info,
        Warning,
        Error
    }
}
