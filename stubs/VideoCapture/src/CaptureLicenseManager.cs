// Stand-in (stubs/VideoCapture) for the capture control's licence component: it keeps the keys it
// is given and checks nothing, as the project's code makes no check on the capture licence.
// Online activation and trial keys need the maker's licence server, so they are refused.
using System;
using System.Collections.Generic;

namespace CynoRex
{
    public class CaptureLicenseManager : LicManager
    {
        private readonly List<string> keys = new List<string>();

        public void AddLicenseKey(string licenseKey)
        {
            keys.Add(licenseKey);
        }

        public void SetDeveloperLicenseKey(string devLicKey)
        {
            keys.Add(devLicKey);
        }

        public void DeactivateLicense(string licenseKey)
        {
            keys.Remove(licenseKey);
        }

        public void ActivateLicenseOnline(string licenseKey, ref string errorMessage)
        {
            errorMessage = "No licence server can be reached.";
        }

        public void GetActivationLink(string licenseKey, ref string ActivationLink)
        {
            throw new NotSupportedException("No licence server can be reached.");
        }

        public void SetActivationCode(string ActivationCode)
        {
            throw new NotSupportedException("No licence server can be reached.");
        }

        public DateTime GetRuntimeLicenseExpDate()
        {
            return DateTime.MinValue;
        }

        public string RequestTrialLicenseKey()
        {
            throw new NotSupportedException("No licence server can be reached.");
        }

        public void RequestTrialLicenseKeyEmail(out string licenseKey, string email)
        {
            throw new NotSupportedException("No licence server can be reached.");
        }
    }
}
