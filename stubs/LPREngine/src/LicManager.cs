// Stand-in for the ANPR engine's licence manager (DTKANPRLib), a licence service that can't be had
// here. It always refuses: not licensed, no runtime licence date, and no key, activation or trial
// request succeeds.
using System;

namespace DTKANPRLib
{
    public class LicManager : ILicManager
    {
        const string refusal = "No licence server is available.";

        public void AddLicenseKey(string licenseKey)
        {
        }

        public void ActivateLicenseOnline(string licenseKey, ref string errorMessage)
        {
            errorMessage = refusal;
        }

        public void GetActivationLink(string licenseKey, ref string ActivationLink)
        {
            ActivationLink = "";
        }

        public bool IsLicensed
        {
            get { return false; }
        }

        public void SetDeveloperLicenseKey(string devLicKey)
        {
        }

        /// <summary>
        /// DateTime.MinValue: no runtime licence, so it has always expired.
        /// </summary>
        public DateTime GetRuntimeLicenseExpDate()
        {
            return DateTime.MinValue;
        }

        public string RequestTrialLicenseKey()
        {
            return "";
        }

        public void RequestTrialLicenseKeyEmail(out string licenseKey, string email)
        {
            licenseKey = "";
        }

        public void GetXValue(int valueID, ref string value)
        {
            value = "";
        }
    }
}
