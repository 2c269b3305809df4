namespace LansaVan.Analytics
{
    /// <summary>
    /// How the player got the currency.
    /// </summary>
    public enum DTDAccrualType
    {
        Earned,
        Bought
    }
}
