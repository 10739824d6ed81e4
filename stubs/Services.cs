// Stand-ins for the sign-in, mobile ads and game server SDKs (services, not rebuilt): only the types that
// the scripts name, empty, for nothing calls them.
namespace Facebook.Unity
{
    public static class FB { }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public class AdPosition { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}

namespace GameSparks.Platforms
{
    public interface IGameSparksTimer { }
}
