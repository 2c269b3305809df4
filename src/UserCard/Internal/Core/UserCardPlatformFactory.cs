using LansaVan.Analytics.Platform;

namespace LansaVan.UserCard.Internal.Core
{
    /// <summary>
    /// Makes the user card of the platform the game runs on; Windows is the only one here.
    /// </summary>
    internal static class UserCardPlatformFactory
    {
        public static IPlatformUserCard CreateUserCard()
        {
            return CreateWindowsUserCard();
        }

        private static IPlatformUserCard CreateWindowsUserCard()
        {
            return new Analytics.Platform.Windows.UserCard();
        }
    }
}
