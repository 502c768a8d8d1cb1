namespace Nostromo.Code.Modules.BugReporter.Abstractions
{
    /// <summary>
    /// Receives silent bug reports; ItemInfoInner sends one, marked critical, when setup is reached
    /// after the panel was destroyed.
    /// </summary>
    public interface IBugReporter
    {
        void SendSilentBugReport(string title, string description, bool isCritical);
    }
}
