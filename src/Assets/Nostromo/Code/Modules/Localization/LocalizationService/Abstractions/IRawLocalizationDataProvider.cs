/*
 * Looks up a localized string by key. LocalizationService answers it with the same lookup as
 * LocalizeText.
 */
namespace Nostromo.Code.Modules.Localization.LocalizationService.Abstractions
{
    public interface IRawLocalizationDataProvider
    {
        string GetLocalizedString(string key);
    }
}
