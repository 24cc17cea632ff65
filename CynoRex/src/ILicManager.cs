/*
 * Declares a COM interface, imported by its GUID, for license handling in an unmanaged component.
 * Strings cross as BSTRs, and each call is matched to the server by its DispId, which skips 5.
 * Managed code supplies only the signatures, and the work runs in the COM object that implements
 * them.
 */
using CynoRex;
using System;
using System.Runtime.InteropServices;

namespace CynoRex
{
    [TypeLibType(((short)(4288)))]
    [Guid("C8945832-23D7-4190-B7F5-CE244102C5C4")]
    [ComImport()]
    public interface ILicManager
    {

        [DispId(1)]
        void AddLicenseKey([MarshalAs(UnmanagedType.BStr)] string licenseKey);

        /// <summary>
        /// The caller's errorMessage goes in and may be replaced by the server on return.
        /// </summary>
        [DispId(2)]
        void ActivateLicenseOnline([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string errorMessage);

        [DispId(3)]
        void GetActivationLink([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string ActivationLink);

        [DispId(4)]
        void SetActivationCode([MarshalAs(UnmanagedType.BStr)] string ActivationCode);

        [DispId(6)]
        void SetDeveloperLicenseKey([MarshalAs(UnmanagedType.BStr)] string devLicKey);

        [DispId(7)]
        DateTime GetRuntimeLicenseExpDate();

        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestTrialLicenseKey();

        /// <summary>
        /// The out parameter comes before the email input, unlike the other methods that take a key
        /// first.
        /// </summary>
        [DispId(9)]
        void RequestTrialLicenseKeyEmail([MarshalAs(UnmanagedType.BStr)] out string licenseKey, [In(), MarshalAs(UnmanagedType.BStr)] string email);

        [DispId(10)]
        void DeactivateLicense([MarshalAs(UnmanagedType.BStr)] string licenseKey);
    }
}
