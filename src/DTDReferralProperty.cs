namespace LansaVan.Analytics
{
    /// <summary>
    /// The keys of the referrer data.
    /// </summary>
    public enum DTDReferralProperty
    {
        Country,
        LinkedLansaVanId,
        Montage,
        State,
        Test
    }
}
