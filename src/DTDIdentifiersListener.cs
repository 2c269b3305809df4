namespace LansaVan.Analytics
{
    /// <summary>
    /// Receives the identifier that the SDK gives the user.
    /// </summary>
    public delegate void DTDIdentifiersListener(string lansavanId);
}
