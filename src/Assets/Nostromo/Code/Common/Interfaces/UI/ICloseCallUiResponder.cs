/*
 * Implemented by UI that acts when a close call reaches it.
 */
namespace Nostromo.Code.Common.Interfaces.UI
{
    public interface ICloseCallUiResponder
    {
        void RespondToCloseCall();
    }
}
