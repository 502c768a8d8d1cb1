/*
 * Turns keys into localized text and renders time spans as abbreviated localized strings: either
 * all nonzero components, or at most the first two.
 */
using System;

namespace Nostromo.Code.Modules.Localization.LocalizationService.Abstractions
{
    public interface ILocalizationService
    {
        string LocalizeText(string text);
        string LocalizeTimeSpanAbbreviated(TimeSpan timeSpan);
        string LocalizeTimeSpanToTwoComponentsAbbreviated(TimeSpan timeSpan);
    }
}
