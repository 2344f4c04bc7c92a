// Stand-in for the console's sign-in and marketplace service (Microsoft.Xna.Framework.GamerServices),
// which MonoGame does not have and no package serves. Nobody can sign in on this machine, there is
// no guide window, and the game is never bought: it only lets the game's own code run.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The profiles signed in on each pad.
    /// </summary>
    public static class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody is signed in on any pad, so every index gives null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer
    {
        public string Gamertag { get; set; }
        public bool IsSignedInToLive { get; set; }
        public bool IsGuest { get; set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; set; }
    }

    /// <summary>
    /// The guide has no window here: IsVisible stays false and the Show calls open nothing.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// The game is unpaid, so this starts true. Only a test's own call may set it to false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }
    }
}
