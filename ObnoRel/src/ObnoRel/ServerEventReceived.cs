namespace ObnoRel
{
    /// <summary>
    /// An event fired by another party of the data server, with its id and data.
    /// </summary>
    public delegate void ServerEventReceived(object sender, int eventID, byte[] param);
}
