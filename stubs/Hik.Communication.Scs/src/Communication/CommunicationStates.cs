// Stand-in for the SCS TCP messaging library (not in the repo, not served by a registry):
// a small working replacement written from its callers in ObnoRel and BrabeBex.
namespace Hik.Communication.Scs.Communication
{
    /// <summary>
    /// State of a connection.
    /// </summary>
    public enum CommunicationStates
    {
        Connected,
        Disconnected
    }
}
