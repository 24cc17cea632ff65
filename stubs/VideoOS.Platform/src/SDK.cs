// Stand-in (stubs/VideoOS.Platform) for the video-management SDK's environment: it keeps the
// sites added to it; the stand-in signs in nowhere, so a site is logged in while it is added.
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
        /// earlier entry. The credentials and the flag are not used.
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
                return Sites.Exists(s => s.Uri == serverUri);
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
