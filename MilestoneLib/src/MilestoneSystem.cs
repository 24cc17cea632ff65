using System;
using System.Collections.Generic;
using System.Net;
using VideoOS.Platform;
using VideoOS.Platform.Login;
using VideoOS.Platform.UI;

namespace MilestoneLib
{
    /// <summary>
    /// Defines the authentication methods that may be applied when connecting to Milestone.
    /// Negotiate will invoke Kerberos or NTLM authentication.
    /// </summary>
    [Serializable()]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    public enum MilestoneAuthMethod
    {
        Basic,
        Negotiate,
        CurrentUser
    };

    /// <summary>
    /// A wrapper class for core Milestone server functions
    /// </summary>
    public class MilestoneSystem
    {

        private static CredentialCache _credentialCache;

        #region Connect/Log Out Milestone Server
        /// <summary>
        ///   Connects to a site using the specified credentials.
        /// </summary>
        /// <param name="server">Server URI.</param>
        /// <param name="user">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="authMethod">Authentication method.</param>
        /// <returns>True on success.</returns>
        public static bool ConnectSite(string server, string user, string password, MilestoneAuthMethod authMethod)
        {
            // Initialize Milestone connection
            try
            {
                // The SDK environment is set up only once per process; a second connect reuses it,
                // and any servers already added stay registered.
                if (VideoOS.Platform.Configuration.Instance == null)
                {
                    VideoOS.Platform.SDK.Environment.Initialize();
                    VideoOS.Platform.SDK.Media.Environment.Initialize();

                    // A fresh initialization starts with an empty server list.
                    VideoOS.Platform.SDK.Environment.RemoveAllServers();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Milestone connection initialization error", ex);
            }

            Uri serverUri = null;
            try
            {
                // A host given with no scheme is reached over plain http.
                if (!server.StartsWith("http://") && !server.StartsWith("https://"))
                    server = "http://" + server;

                serverUri = new Uri(server);
            }
            catch (Exception ex)
            {
                throw new Exception("new Uri failed", ex);
            }

            try
            {
                // Negotiate is used for both Negotiate and CurrentUser; CurrentUser also sends an
                // empty user name in place of the one given.
                string authType = (authMethod == MilestoneAuthMethod.Basic) ? "Basic" : "Negotiate";
                string userName = (authMethod == MilestoneAuthMethod.CurrentUser) ? "" : user;

                _credentialCache = Util.BuildCredentialCache(serverUri, userName, password, authType);
                // The server is added and then logged in to; a login that fails (credentials
                // refused, server not reached) throws, so true means the site's items are there.
                VideoOS.Platform.SDK.Environment.AddServer(serverUri, _credentialCache, false);
                VideoOS.Platform.SDK.Environment.Login(serverUri);
            }
            catch (Exception errex)
            {
                throw new Exception("Milestone server connection error.", errex);
            }

            return true;
        }

        /// <summary>
        ///   Logs out.
        /// </summary>
        public static void Logout()
        {
            // Errors during shutdown are swallowed so that logging out never throws.
            try
            {
                // Logout when close program
                VideoOS.Platform.SDK.Environment.RemoveAllServers();
                VideoOS.Platform.SDK.Environment.Logout();
            }
            catch
            {
            }
        }

        /// <summary>
        ///   Logs out from the specified server uri.
        /// </summary>
        /// <param name="serverUri">Server uri.</param>
        public static void Logout(Uri serverUri)
        {
            try
            {
                if (VideoOS.Platform.SDK.Environment.IsLoggedIn(serverUri))
                    VideoOS.Platform.SDK.Environment.Logout(serverUri);
            }
            catch
            {
            }
        }
        #endregion

        #region Camera Lookup and Selection
        /// <summary>
        ///   Finds a camera given its camera id (GUID).
        /// </summary>
        /// <param name="cameraID">Camera id.</param>
        /// <returns></returns>
        public static MilestoneCamera FindCameraByID(string cameraID)
        {
            // The item tree is walked from the top each call, so lookup cost grows with the number
            // of cameras. The comparison uses the GUID's default string form and is
            // case-sensitive; null is returned when no camera matches.
            List<VideoOS.Platform.Item> lstCameras = FindAllCameras(VideoOS.Platform.Configuration.Instance.GetItemsByKind(VideoOS.Platform.Kind.Camera));
            foreach (var c in lstCameras)
            {
                if (c.FQID.ObjectId.ToString().Equals(cameraID)) return new MilestoneCamera(c);
            }
            return null;
        }

        /// <summary>
        ///   Displays the select camera dialog.
        /// </summary>
        /// <returns></returns>
        public static MilestoneCamera ShowSelectCameraDialog()
        {
            using (VideoOS.Platform.UI.ItemPickerForm itemPicker = new VideoOS.Platform.UI.ItemPickerForm())
            {
                itemPicker.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                itemPicker.KindFilter = VideoOS.Platform.Kind.Camera;
                // With AutoAccept off, the user has to confirm the selection; cancel returns null.
                itemPicker.AutoAccept = false;
                itemPicker.Init(VideoOS.Platform.Configuration.Instance.GetItems());
                if (itemPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return new MilestoneCamera(itemPicker.SelectedItem);
                }
            }
            return null;
        }
        #endregion

        #region Private Static Functions
        /// <summary>
        /// Recursive function to find cameras in the folders.
        /// </summary>
        /// <param name="folders"></param>
        /// <returns></returns>
        private static List<VideoOS.Platform.Item> FindAllCameras(List<VideoOS.Platform.Item> folders)
        {
            List<VideoOS.Platform.Item> result = new List<VideoOS.Platform.Item>();
            foreach (var folder in folders)
            {
                // Leaf items are kept only when they are cameras. Folder-type server, camera and
                // folder items are searched recursively; folders of other kinds are skipped.
                if (folder.FQID.FolderType == VideoOS.Platform.FolderType.No)
                {
                    if (folder.FQID.Kind == VideoOS.Platform.Kind.Camera)
                        result.Add(folder);
                }
                else if (folder.FQID.Kind == VideoOS.Platform.Kind.Server ||
                         folder.FQID.Kind == VideoOS.Platform.Kind.Camera ||
                         folder.FQID.Kind == VideoOS.Platform.Kind.Folder)
                {
                    result.AddRange(FindAllCameras(folder.GetChildren()));
                }
            }
            return result;
        }
        #endregion
    }
}
