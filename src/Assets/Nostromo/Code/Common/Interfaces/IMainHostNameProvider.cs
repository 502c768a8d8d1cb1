/*
 * Supplies the main host URL as a string, implemented by HostSettings.
 */
namespace Nostromo.Code.Common.Interfaces
{
    public interface IMainHostNameProvider
    {
        string GetMainHostUrl();
    }
}
