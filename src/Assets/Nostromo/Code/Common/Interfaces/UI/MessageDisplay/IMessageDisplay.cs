/*
 * Shows a single text message to the user.
 */
namespace Nostromo.Code.Common.Interfaces.UI.MessageDisplay
{
    public interface IMessageDisplay
    {
        void ShowMessage(string message);
    }
}
