/*
 * Lets a component hear that LocalizedText on the same GameObject has localized its text.
 */
namespace Nostromo.Code.Modules.Localization.LocalizationService.Abstractions
{
    public interface ILocalizationDoneResponder
    {
        void OnLocalizationDone();
    }
}
