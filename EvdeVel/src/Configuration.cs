/*
 * Holds an e-mail recipient and SMTP settings in a serializable object whose constructor gives
 * both non-null starting values.
 */
using System;
using System.Xml.Serialization;

using ObnoRel;

namespace EvdeVel
{
    [Serializable]
    public class Configuration
    {
        public Configuration()
        {
            SendEmailTo = "";
            SMTPSettings = new SMTPSettings();
        } // Configuration

        public string SendEmailTo { get; set; }

        public SMTPSettings SMTPSettings { get; set; }
    }
}
