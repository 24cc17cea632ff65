// Stand-in (stubs/VideoOS.Platform) for the video-management SDK's environment: it keeps the
// sites added to it, and a site's items are listed once it is logged in to; the stand-in signs in
// nowhere, so a login checks no credentials.
using System;
using System.Collections.Generic;
using System.Net;
using VideoOS.Platform.Login;

namespace VideoOS.Platform.SDK
{
    public static class Environment
    {
        internal static readonly List<Site> Sites = new List<Site>();

        public static void Initialize()
        {
            if (Configuration.Instance == null)
            {
                Configuration.Instance = new Configuration();
            }
        }

        /// <summary>
        /// Reads the site's cameras from the site file now; a server added again replaces the
        /// earlier entry and is not logged in. The credentials and the flag are not used.
        /// </summary>
        public static void AddServer(Uri serverUri, CredentialCache credentialCache, bool masterOnly)
        {
            var site = new Site(serverUri);
            lock (Sites)
            {
                Sites.RemoveAll(s => s.Uri == serverUri);
                Sites.Add(site);
            }
        }

        public static void Login(Uri serverUri)
        {
            lock (Sites)
            {
                Sites.FindAll(s => s.Uri == serverUri).ForEach(s => s.LoggedIn = true);
            }
        }

        public static void RemoveAllServers()
        {
            lock (Sites)
            {
                Sites.Clear();
            }
        }

        public static bool IsLoggedIn(Uri serverUri)
        {
            lock (Sites)
            {
                return Sites.Exists(s => s.Uri == serverUri && s.LoggedIn);
            }
        }

        public static void Logout()
        {
            RemoveAllServers();
        }

        public static void Logout(Uri serverUri)
        {
            lock (Sites)
            {
                Sites.RemoveAll(s => s.Uri == serverUri);
            }
        }
    }
}

namespace VideoOS.Platform.SDK.Media
{
    public static class Environment
    {
        public static void Initialize()
        {
        }
    }
}
