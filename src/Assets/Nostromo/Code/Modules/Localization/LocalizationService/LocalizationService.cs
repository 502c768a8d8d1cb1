/*
 * Loads a key=value text asset into a dictionary in Awake and answers lookups from it, returning
 * the input unchanged when no entry exists. Time spans are built by localizing a template key for
 * each positive day, hour, minute and second component, putting the number in place of %1, and
 * joining the parts with spaces. The table is null until Awake runs, so no lookup may come
 * earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Modules.Localization.LocalizationService.Abstractions;
using UnityEngine;

namespace Nostromo.Code.Modules.Localization.LocalizationService
{
    internal class LocalizationService : ConvergedMonoBehaviour, ILocalizationService, IRawLocalizationDataProvider
    {
        [SerializeField] private TextAsset strings; // key=value lines

        private Dictionary<string, string> table;

        protected override void Awake()
        {
            base.Awake();
            // Lines without '=' are dropped, and a value may itself contain '='. Trimming also
            // strips the '\r' of CRLF lines. A repeated key makes ToDictionary throw.
            table = strings.text.Split('\n')
                .Select(line => line.Split('=', 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
        }

        public string LocalizeText(string text)
        {
            return text != null && table.TryGetValue(text, out var localized) ? localized : text;
        }

        public string GetLocalizedString(string key) => LocalizeText(key);

        public string LocalizeTimeSpanAbbreviated(TimeSpan timeSpan) => string.Join(" ", Components(timeSpan));

        public string LocalizeTimeSpanToTwoComponentsAbbreviated(TimeSpan timeSpan)
        {
            return string.Join(" ", Components(timeSpan).Take(2));
        }

        private IEnumerable<string> Components(TimeSpan timeSpan)
        {
            // Components of zero or less are skipped. For example, 1 day 0 h 5 min gives two
            // parts, and TimeSpan.Zero gives an empty string.
            return new[]
                {
                    (timeSpan.Days, "time.days"), (timeSpan.Hours, "time.hours"),
                    (timeSpan.Minutes, "time.minutes"), (timeSpan.Seconds, "time.seconds")
                }
                .Where(component => component.Item1 > 0)
                .Select(component => LocalizeText(component.Item2).Replace("%1", component.Item1.ToString()));
        }
    }
}
