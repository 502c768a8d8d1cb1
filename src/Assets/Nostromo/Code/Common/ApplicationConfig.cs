namespace Nostromo.Code.Common
{
    internal static class ApplicationConfig
    {
        // Set by the host at start.
        internal static bool IsTouchMode;
    }
}
