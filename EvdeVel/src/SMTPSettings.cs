using System;

namespace EvdeVel
{
    /// <summary>
    /// The mail server the export is sent through. With no user name the server is used without
    /// signing in.
    /// </summary>
    [Serializable]
    public class SMTPSettings
    {
        public SMTPSettings()
        {
            Server = "";
            Port = 25;
            UserName = "";
            Password = "";
            SenderEmail = "";
        }

        public string Server { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SenderEmail { get; set; }
    }
}
