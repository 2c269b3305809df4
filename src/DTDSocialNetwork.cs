namespace LansaVan.Analytics
{
    /// <summary>
    /// The social network of a connect or post event.
    /// </summary>
    public sealed class DTDSocialNetwork
    {
        public DTDSocialNetwork(string name)
        {
            Name = name;
        }

        /// <summary> The network's name. </summary>
        public string Name { get; }
    }
}
