namespace ObnoRel
{
    /// <summary>
    /// An LPR server known to the data server.
    /// </summary>
    public class ServerInfo
    {
        public string name;
        public int id;
        public string hardware_id;
    }
}
