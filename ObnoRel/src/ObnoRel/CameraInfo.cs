namespace ObnoRel
{
    /// <summary>
    /// A camera known to the data server.
    /// </summary>
    public class CameraInfo
    {
        public string name;
        public int id;
        public string guid;
        public string milestone_guid;
    }
}
