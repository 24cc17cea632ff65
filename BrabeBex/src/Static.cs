namespace BrabeBex
{
    /// <summary>
    /// The table of licence-key hashes that MyServer.dlk looks a key up in. Its entries are not
    /// in the repo, so no key is found.
    /// </summary>
    static class Static
    {
        public static string[,] keyhash = new string[50, 20];
    }
}
