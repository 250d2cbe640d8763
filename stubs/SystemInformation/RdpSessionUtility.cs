// Stand-in for the agent maker's SystemInformation library: this machine has no remote desktop session.
namespace Torritix.SupportAssist.Client.SystemInformation.RDP
{
    /// <summary>A desktop session.</summary>
    public interface IRdpSessionInfo
    {
        bool IsRdp { get; }
        string UserName { get; }
    }

    /// <summary>Tells whether the user works through remote desktop.</summary>
    public interface IRdpSessionUtility
    {
        IRdpSessionInfo GetSessionInfo(bool activeOnly);
    }

    /// <summary>Reports the local console session: never a remote one.</summary>
    public class RdpSessionUtility : IRdpSessionUtility
    {
        public IRdpSessionInfo GetSessionInfo(bool activeOnly) => new SessionInfo();

        private sealed class SessionInfo : IRdpSessionInfo
        {
            public bool IsRdp => false;
            public string UserName => string.Empty;
        }
    }
}
