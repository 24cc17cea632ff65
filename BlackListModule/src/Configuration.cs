/*
 * Holds the settings for a blacklist alert module: the path of a CSV list file, SMTP connection
 * details, a sender address and four email notification levels. Construction builds the list path
 * under the user's profile folder and creates the folder if needed. If that fails, it shows the
 * error and still sets the path. The four NotifyLevel properties each read and write one fixed
 * slot of a shared array, which GetNotifyLevels returns directly, so a change made through either
 * route shows in the other.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing.Design;
using System.Net.Mail;

namespace BlackListModule
{
    /// <summary>
    /// ExpandableObjectConverter makes a property grid show the address and three flags as child
    /// rows under each notify level instead of as a single text value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EmailNotifyLevelCfg
    {
        public string EmailAddress
        {
            set
            {
                mEmailAddress = value;
            }
            get
            {
                return mEmailAddress;
            }
        }
        public bool ShowLPInSubject { set; get; }
        public bool ShowDescriptionInSubject { set; get; }
        public bool AttachLPImage { set; get; }

        /// <summary>
        /// Starts non-null, so a new level can be read before any address is assigned.
        /// </summary>
        private string mEmailAddress = "";
    }
    [Serializable]
    public class Configuration
    {
        /// <summary>
        /// Each new instance points the list file at USERPROFILE\DorraDor\Blacklist\black_list.csv,
        /// and the folder is created if it is missing.
        /// </summary>
        public Configuration()
        {
            // initialize blacklist directory
            string blacklist_path = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\Blacklist";

            // if directory not exist, create it first
            if (!Directory.Exists(blacklist_path))
            {
                // If creation throws, the message box reports it and construction carries on, so
                // the failure appears only later, when the list file inside the missing folder is
                // opened.
                try
                {
                    Directory.CreateDirectory(blacklist_path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Cannot create disrecory " + blacklist_path + ". " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Set on every construction. A path assigned through BlackListFileName afterwards
            // replaces it.
            blackListFileName = blacklist_path + "\\black_list.csv";
        }

        #region csv field
        /// <summary>
        /// Browsable(false) keeps this and the SMTP settings below out of a property grid, so they
        /// can only be changed from code.
        /// </summary>
        [Browsable(false)]
        public string BlackListFileName
        {
            set
            {
                blackListFileName = value;
            }
            get
            {
                return blackListFileName;
            }
        }
                
        [Browsable(false)]
        public string SMTPServer
        {
            set
            {
                smtpServer = value;
            }
            get
            {
                return smtpServer;
            }
        }

        [Browsable(false)]
        public string SmtpUser
        {
            set
            {
                smtpUser = value;
            }
            get
            {
                return smtpUser;
            }
        }

        [Browsable(false)]
        public string SmtpPassword
        {
            set
            {
                smtpPassword = value;
            }
            get
            {
                return smtpPassword;
            }
        }

        [Browsable(false)]
        public string SenderEmail
        {
            set
            {
                senderEmail = value;
            }
            get
            {
                return senderEmail;
            }
        }
        #endregion

        /// <summary>
        /// All four levels share one display name and are told apart in a property grid only by
        /// their category.
        /// </summary>
        [CategoryAttribute("Notify Level 1"),
        DisplayName("Destination Email Address"),
        DescriptionAttribute("The email receiver address.")]
        public EmailNotifyLevelCfg NotifyLevel_1
        {
            set
            {
                // Replaces the object in slot 0. Callers already holding the array from
                // GetNotifyLevels see the new object, and a null value is stored as is.
                mNotifyLevels[0] = value;
            }
            get
            {
                return mNotifyLevels[0];
            }
        }

        [CategoryAttribute("Notify Level 2"),
        DisplayName("Destination Email Address"),
        DescriptionAttribute("The email receiver address.")]
        public EmailNotifyLevelCfg NotifyLevel_2
        {
            set
            {
                mNotifyLevels[1] = value;
            }
            get
            {
                return mNotifyLevels[1];
            }
        }

        [CategoryAttribute("Notify Level 3"),
        DisplayName("Destination Email Address"),
        DescriptionAttribute("The email receiver address.")]
        public EmailNotifyLevelCfg NotifyLevel_3
        {
            set
            {
                mNotifyLevels[2] = value;
            }
            get
            {
                return mNotifyLevels[2];
            }
        }

        [CategoryAttribute("Notify Level 4"),
        DisplayName("Destination Email Address"),
        DescriptionAttribute("The email receiver address.")]
        public EmailNotifyLevelCfg NotifyLevel_4
        {
            set
            {
                mNotifyLevels[3] = value;
            }
            get
            {
                return mNotifyLevels[3];
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy. Index 0 to 3 maps to NotifyLevel_1 to
        /// NotifyLevel_4, so writing an element changes that level.
        /// </summary>
        public EmailNotifyLevelCfg[] GetNotifyLevels()
        {
            return mNotifyLevels;
        }

        #region private field
        private string blackListFileName = "";
        /// <summary>
        /// Exactly four pre-created entries, so every level starts non-null. The NotifyLevel
        /// getters index 0 to 3 directly and rely on this length.
        /// </summary>
        private EmailNotifyLevelCfg[] mNotifyLevels = new EmailNotifyLevelCfg[] { new EmailNotifyLevelCfg(), new EmailNotifyLevelCfg(), new EmailNotifyLevelCfg(), new EmailNotifyLevelCfg() };
        private string smtpServer = "";
        private string smtpUser = "";
        private string smtpPassword = "";
        private string senderEmail = "blacklist.alarm@sender.example";
        #endregion
    }
}
