using System.Net;
using System.Text.RegularExpressions;

namespace Nostromo.Code.Common.Utils
{
    internal static class HtmlTextExtensions
    {
        // The game's HTML text as TextMeshPro takes it.
        internal static string Convert(this string html)
        {
            return WebUtility.HtmlDecode(Regex.Replace(html, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase));
        }
    }
}
