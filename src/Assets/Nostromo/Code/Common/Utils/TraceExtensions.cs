/*
 * Logs through Debug.Log, prefixing the message with the LogType and the source's runtime class
 * name. The LogType is only printed as text.
 */
using UnityEngine;

namespace Nostromo.Code.Common.Utils
{
    internal static class TraceExtensions
    {
        internal static void Trace(this object source, LogType logType, string message)
        {
            Debug.Log($"{logType} {source.GetType().Name}: {message}");
        }
    }
}
