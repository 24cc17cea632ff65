/*
 * Watches plate recognitions from the master's cameras and raises an alarm when a plate matches an
 * entry of a black list read from a CSV file. Init subscribes to each non-null camera, loads the
 * list and starts a checker thread; camera handlers append plates to platesToValidate, and the
 * thread takes the oldest one, compares it with the list and calls PlateFound on a match.
 * PlateFound flashes btnDetected, plays a sound, sends an email by alarm level, tags the database
 * record and fires a server event. Settings live in an XML Configuration file that the constructor
 * loads and SaveConfig rewrites, and failures go to the event log or a fallback text file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using BlackListLib;
using ObnoRel;
using DWLPRSrv;

namespace BlackListModule
{
    public partial class BlackListControl : UserControl, IModule
    {
        /// <summary>
        /// Entries every plate is compared with; filled by LoadBlackList, read by the checker
        /// thread and handed to FormBlackList for editing.
        /// </summary>
        SafeBindingList<BlackListItem> blackList = new SafeBindingList<BlackListItem>();

        /// <summary>
        /// Queue shared by the camera handlers, which add to it, and the checker thread, which
        /// takes from it; index 0 is the oldest plate.
        /// </summary>
        public List<PlateToValidate> platesToValidate = new List<PlateToValidate>();

        /// <summary>
        /// One player is reused for every alarm.
        /// </summary>
        SoundPlayer myPlayer = new SoundPlayer();

        /// <summary>
        /// Both paths stay empty until the constructor sets them.
        /// </summary>
        string configFileName = "";
        string configFilePath = "";
        /// <summary>
        /// Static because the static Log uses it, and Log is called from the static mail methods.
        /// </summary>
        static string eventLogSource = "BlackListModule";

        /// <summary>
        /// Builds the settings folder under the user profile, creates it if missing, then loads the
        /// settings. If creation fails, the message is shown and construction goes on to LoadConfig
        /// with the same path.
        /// </summary>
        public BlackListControl()
        {
          InitializeComponent();

          configFilePath = Environment.GetEnvironmentVariable("USERPROFILE") + Path.DirectorySeparatorChar + "DorraDor";
          if (!Directory.Exists(configFilePath))
          {
              try
              {
                  Directory.CreateDirectory(configFilePath);
              }
              catch (Exception ex)
              {
                  MessageBox.Show("Cannot create disrecory " + configFilePath + ". " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
          }

          // The settings file is "BlackListModule.xml" inside that folder.
          configFileName = configFilePath + Path.DirectorySeparatorChar + "BlackListModule.xml";

          LoadConfig();
      }

      /// <summary>
      /// Has three outcomes: no file means defaults are written to a new file; a readable file is
      /// deserialized into config; a file that fails to deserialize is deleted and replaced with
      /// defaults, so its settings are lost.
      /// </summary>
      public void LoadConfig()
      {
          XmlSerializer s = new XmlSerializer(typeof(Configuration));
          if (!File.Exists(configFileName))
          {
              config = new Configuration();
              // Writing the defaults at once means the file exists later, which the File.Copy in
              // SaveConfig needs as its source.
              FileStream fileStream = File.OpenWrite(configFileName);
              s.Serialize(fileStream, config);
              fileStream.Close();
              return;
          }

          FileStream ReadStream = File.OpenRead(configFileName);

          try
          {
              config = s.Deserialize(ReadStream) as Configuration;
              ReadStream.Close();
          }
          catch (Exception)
          {
              // The stream is closed before File.Delete, since an open handle on the file would
              // make the delete fail on Windows.
              ReadStream.Close();

              File.Delete(configFileName);
              config = new Configuration();
              ReadStream = File.OpenWrite(configFileName);
              s.Serialize(ReadStream, config);
              ReadStream.Close();
          }
      }

      public List<int> GetLicID()
      {
          List<int> lRet = new List<int>();
          return lRet;
      }

      public void SaveConfig()
      {
          try
          {
              XmlSerializer s = new XmlSerializer(typeof(Configuration));
              // The old file is kept as ".bak", then deleted before writing, because OpenWrite
              // does not truncate and a shorter new file would leave old bytes at the end. On an
              // error the user is told; the settings then live only in memory.
              File.Copy(configFileName, configFileName + ".bak",true);
              File.Delete(configFileName);
              FileStream fileStream = File.OpenWrite(configFileName);
              s.Serialize(fileStream, config);
              fileStream.Close();
          }
          catch (Exception ex)
          {
              MessageBox.Show("Cannot save the settings to " + configFileName + ". " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
      }

      /// <summary>
      /// Null until LoadConfig runs in the constructor; read by LoadBlackList, PlateFound and the
      /// settings form.
      /// </summary>
      public Configuration config = null;

      /// <summary>
      /// Set by Init; PlateFound and btnDetected_Click use it for the data server client, so both
      /// need Init to have run.
      /// </summary>
      IModuleMaster master;

      /// <summary>
      /// The order matters: plates queued by the handlers before the list is loaded are only
      /// checked once the thread starts, which is after LoadBlackList, so none is compared with an
      /// empty list.
      /// </summary>
      public void Init(IModuleMaster master, string moduleID)
      {
          this.master = master;
          IList<ICamera> cams = master.GetCameras();
          foreach (ICamera cam in cams)
          {
              if (cam != null)
              {
                  cam.PlateRecognized += new PlateRecognizedHandler(cam_PlateRecognized);
              }
          }
          LoadBlackList();

          // The thread receives this instance as its state and loops until the control is
          // disposed.
          checkerThread = new Thread(new ParameterizedThreadStart(CheckBlackListThreadProc));
          checkerThread.Start(this);

      }

      public string DispName
      {
          get { return "Black List Module"; }
      }

      public Control GetControl()
      {
          return this;
      }

      /// <summary>
      /// Reloads the list from scratch: each line of the file named by config.BlackListFileName
      /// becomes an entry if ParseCsvRowString accepts it, other lines are skipped, and a missing
      /// file leaves the list empty.
      /// </summary>
      void LoadBlackList()
      {
          blackList.Clear();
          string bls = config.BlackListFileName;
          if (File.Exists(bls))
          {
              string[] lines = File.ReadAllLines(bls);
              foreach (string line in lines)
              {
                  BlackListItem bli = new BlackListItem();
                  if ((bli != null) && (bli.ParseCsvRowString(line)))
                  {
                      blackList.Add(bli);
                  }
              }

          }
      }

      public void PlateFound(LicensePlate plate, Image frameImage, Image plateImage, ICamera cam, string comments, int alarmLevel)
      {
        // Matches are reported from the checker thread. Invoke starts the timer on the UI thread,
        // its owner; the rest, with the wait for the plate's ID below, stays on the checker thread
        // so the window keeps answering. Any exception from Invoke, such as from a disposed
        // control, is ignored.
        // The timer toggles btnDetected every 250 ms until btnDetected_Click stops it.
        if (this.InvokeRequired)
        {
          try
          {
            this.Invoke(new MethodInvoker(timer1.Start));
          }
          catch (Exception)
          {
          }
        }
        else
        {
          timer1.Start();
        }
        PlaySound();

        // The email goes out before the wait for the record ID below, so it is not delayed by it;
        // verbose is false, so mail errors go to the log and not to message boxes.
        SendAlarmEmail(cam.GetName(), plate.LicensePlateNumber, frameImage, comments, alarmLevel, config, false);

        try
        {
          DataServerClient dbClient = master.GetClient();

          // wait for the plate record to be added to the database
          int retries = 0;
          // plate.ID is set outside this method once the record is stored; polling every 10 ms and
          // breaking when retries reaches 301 limits the wait to about 3 seconds.
          while (plate.ID <= 0)
          {
            Thread.Sleep(10);
            retries++;
            if (retries > 300) break;
          }
          // If the ID never arrives the record is not tagged, but the server event below is still
          // fired with that ID.
          if (plate.ID > 0)
          {
            // update the plate entry with a [BL] tag
            plate.Comments = "[BL]" + comments;
            if (!dbClient.UpdateRecord(plate))
            {
              Log("Cannot tag the record of the black-listed plate " + plate.LicensePlateNumber + " on the LPR Data Server.", System.Diagnostics.EventLogEntryType.Error);
            }
          }

          BlackListMessage blm = new BlackListMessage();
          blm.Message = plate.LicensePlateNumber;
          blm.PlateRecordID = plate.ID;
          MemoryStream ms = new MemoryStream();
          frameImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
          blm.PhotoFileData = ms.GetBuffer();
          
          // The message is serialized by BlackListMessage and handed to the master, which passes
          // it on to the server.
          master.FireServerEvent(10, BlackListMessage.SerializeMessage(blm));
        }
        catch (Exception ex)
        {
          Log("Cannot report the black-listed plate " + plate.LicensePlateNumber + ". " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
        }
      }

      /// <summary>
      /// Levels 1 to 4 choose an entry of GetNotifyLevels by index level - 1, e.g. level 3 uses
      /// index 2; any other level, or a null entry, sends nothing.
      /// </summary>
      public static void SendAlarmEmail(string cameraName, string licensePlate, Image frameImage, string comments, int alarmLevel, Configuration config, bool verbose)
      {
          EmailNotifyLevelCfg emailCfg = null;
          if ((alarmLevel >= 1) && (alarmLevel <= 4))
          {
              emailCfg = config.GetNotifyLevels()[alarmLevel - 1];
          }

          if (emailCfg != null)
          {
              string subject = "Level " + alarmLevel + " alarm";
              string body = "Level " + alarmLevel + " alarm\n";
              body += "ANPR Station: " + cameraName + "\n";
              body += "License plate: " + licensePlate + "\n";
              body += "Description: " + comments + "\n";

              string attachmentFileName = null;

              // With both flags set, level 2, plate "ABC123" and comment "stolen", the subject is
              // "Level 2 alarm[ABC123][stolen]".
              if (emailCfg.ShowLPInSubject) subject += "[" + licensePlate + "]";

              if (emailCfg.ShowDescriptionInSubject) subject += "[" + comments + "]";

              if (emailCfg.AttachLPImage)
              {
                  // GetTempFileName creates an empty file; it is deleted and ".jpg" appended, so
                  // "tmp1A.tmp" becomes "tmp1A.tmp.jpg", which Save then creates. A failed delete
                  // is ignored.
                  attachmentFileName = Path.GetTempFileName();
                  try
                  {
                      File.Delete(attachmentFileName);
                  }
                  catch (Exception)
                  {
                  }
                  attachmentFileName += ".jpg";
                  frameImage.Save(attachmentFileName,System.Drawing.Imaging.ImageFormat.Jpeg);
              }

              // The same name is passed as attachment and as temporary file, so the completion
              // handler deletes the JPEG after the send; both are null when no image is attached.
              SendMail(emailCfg.EmailAddress, subject, body, attachmentFileName, config.SmtpUser,
                      config.SmtpPassword, config.SenderEmail, config.SMTPServer, verbose, attachmentFileName);

          }
      }

      /// <summary>
      /// The relative name is resolved against the current working directory; without the file the
      /// alarm is silent. Play returns without waiting for the sound to finish.
      /// </summary>
      void PlaySound()
      {
          if (File.Exists("notify.wav"))
          {
              myPlayer.SoundLocation = "notify.wav";
              myPlayer.Play();
          }
      }

      public void CheckBlackListThreadProc(object state)
      {
          BlackListControl instance = (BlackListControl)state;
          while (!instance.IsDisposed)
          {
              if (platesToValidate.Count > 0)
              {
                  // The camera threads add to the queue while this thread takes from it, so both
                  // sides hold its lock.
                  PlateToValidate ptv;
                  lock (platesToValidate) ptv = platesToValidate[0];
                  foreach (BlackListItem bli in blackList)
                  {
                      // Case and surrounding spaces are ignored, so " abc123 " matches "ABC123";
                      // the first matching entry wins, and its Comments and Level feed PlateFound.
                      if (bli.PlateNumber.Trim().ToUpper() == ptv.plate.LicensePlateNumber.Trim().ToUpper())
                      {
                          instance.PlateFound(ptv.plate, ptv.frameImage, ptv.plateImage, ptv.cam, bli.Comments, bli.Level);
                          break;
                      }
                  }
                  // The plate leaves the queue only after its check, including PlateFound's wait
                  // of up to about 3 seconds, so newer plates wait behind it.
                  lock (platesToValidate) platesToValidate.Remove(ptv);
              }
              else
              {
                  Thread.Sleep(10);
              }
          }
      }

      /// <summary>
      /// Runs on whatever thread raises the event; it only queues the plate, so the caller does not
      /// wait for the list check.
      /// </summary>
      void cam_PlateRecognized(object sender, LicensePlate plate, Image frameImage, Image plateImage)
      {
          ICamera cam = (ICamera)sender;
          lock (platesToValidate) platesToValidate.Add(new PlateToValidate(plate, frameImage, plateImage, cam));
      }

      private Thread checkerThread;

      public static bool SendMail(string recipients, string subject, string body, string attachmentFilename, string smtpUser, string smtpPassword, string senderEmail, string smtpServer, bool verbose, string tempFileName)
      {
          try
          {
              SmtpClient smtpClient = new SmtpClient();
              NetworkCredential basicCredential = new NetworkCredential(smtpUser, smtpPassword);
              SendEmailParams eParams = new SendEmailParams();
              eParams.mVerbose = verbose;
              eParams.mRecipients = recipients;
              eParams.mAttachmentFileName = tempFileName;

              MailAddress fromAddress = new MailAddress(senderEmail); 

              smtpClient.Host = smtpServer; 
              smtpClient.UseDefaultCredentials = false;
              smtpClient.Credentials = basicCredential;
              // 300000 ms is five minutes.
              smtpClient.Timeout = 300000;

              eParams.message.From = fromAddress;
              eParams.message.Subject = subject;
              eParams.message.IsBodyHtml = false;
              eParams.message.Body = body;
              string[] toAddresses = recipients.Split(new char[] { ';' , ',' });
              for (int i = 0; i < toAddresses.Length; i++)
              {
                  if (!string.IsNullOrWhiteSpace(toAddresses[i]))
                  {
                      eParams.message.To.Add(toAddresses[i]);
                  }
              }

              if ((attachmentFilename != null) && (attachmentFilename.Length > 0))
              {
                  eParams.message.Attachments.Add(new Attachment(attachmentFilename)); 
              }

              // eParams goes along as user state so the static handler can find the recipients,
              // the verbose flag and the temporary file.
              smtpClient.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
              smtpClient.SendAsync(eParams.message, eParams);

              return true;
          }
          catch (Exception e)
          {
              if (verbose)
              {
                  MessageBox.Show("Unable to send E-Mail. Error: " + e.Message, "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              else
              {
                  Log("Unable to send E-Mail. Error: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
              }
          }
          return false;
      }

      /// <summary>
      /// In verbose mode every outcome, success included, is shown in a message box; otherwise only
      /// cancellation and errors are logged, and success is silent.
      /// </summary>
      static void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
      {
          if (e.UserState is SendEmailParams)
          {
            SendEmailParams eParams = (SendEmailParams)e.UserState;
            if (eParams.mVerbose)
            {
              if (e.Cancelled)
              {
                MessageBox.Show("E-Mail sending to " + eParams.mRecipients + " cancelled.", "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
              else if (e.Error != null)
              {
                MessageBox.Show("Unable to send E-Mail. Error: " + e.Error.Message, "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              else
              {
                MessageBox.Show("E-Mail successfully sent to " + eParams.mRecipients, "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
              }
            }
            else
            {
              if (e.Cancelled)
              {
                Log("E-Mail sending to " + eParams.mRecipients + " was cancelled.", System.Diagnostics.EventLogEntryType.Information);
              }
              else if (e.Error != null)
              {
                Log("Unable to send E-Mail. Error: " + e.Error.Message, System.Diagnostics.EventLogEntryType.Error);
              }
            }

            // The message and the client are released first, so the attachment's file is closed;
            // the temporary attachment is removed whatever the outcome of the send.
            eParams.message.Dispose();
            ((SmtpClient)sender).Dispose();
            if (eParams.mAttachmentFileName != null)
            {
              try
              {
                File.Delete(eParams.mAttachmentFileName);
              }
              catch (Exception)
              {
              }
            }
          }

      }

      private void timer1_Tick(object sender, EventArgs e)
      {
          // The colour is compared with Color.Red exactly, so each tick flips between red and
          // ControlDark.
          if (btnDetected.BackColor == Color.Red)
          {
              btnDetected.BackColor = SystemColors.ControlDark;
          }
          else
          {
              btnDetected.BackColor = Color.Red;
          }
      }

      private void btnBlackList_Click(object sender, EventArgs e)
      {
          // The form gets this instance and the live list, not a copy of the list.
          FormBlackList fbl = new FormBlackList(this);
          fbl.SetBlackList(blackList);
          fbl.ShowDialog();
      }

      private void btnDetected_Click(object sender, EventArgs e)
      {
          // Stopping the timer and resetting the colour ends the flashing that PlateFound started.
          timer1.Stop();
          btnDetected.BackColor = SystemColors.ControlDark;

          FormDetected fd = new FormDetected();
          fd.SetInfo(master.GetClient());
          fd.ShowDialog();
      }

      private void btnSettings_Click(object sender, EventArgs e)
      {
          FormBlackListSettings fs = new FormBlackListSettings(config);
          // Settings are written to disk only when the dialog returns OK.
          if (fs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          {
              SaveConfig();
          }
      }

      /// <summary>
      /// Tries the Windows event log first; on any exception it appends a line to a log file in the
      /// settings folder instead, and errors there are swallowed, so Log never throws.
      /// </summary>
      public static void Log(string message, EventLogEntryType type)
      {
        try
        {
          EventLog.WriteEntry(eventLogSource, message, type, 0);
        }
        catch
        {
          try
          {
            string logFileName = Environment.GetEnvironmentVariable("USERPROFILE") + Path.DirectorySeparatorChar + "DorraDor" + Path.DirectorySeparatorChar + "BlackListModule.log";
            if (!File.Exists(logFileName))
            {
              File.Create(logFileName).Close();
            }
            string now_str = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Each line is a timestamp, a tab, the message and CRLF.
            File.AppendAllText(logFileName, now_str + "\t" + message + "\r\n");
          }
          catch
          {

          }
        }
      }
    }
}
