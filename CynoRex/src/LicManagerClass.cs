/*
 * Binds the COM class with this GUID to managed code. Creating it with new asks COM to create the
 * object. Each extern member has no managed body, and the runtime forwards the call to that
 * object. The members repeat ILicManager's signatures and DispIds, so they must stay in step with
 * the interface. The class also implements LicManager.
 */
using CynoRex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;

namespace CynoRex
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM reaches this object
    /// only through the interfaces it lists.
    /// </summary>
    [TypeLibType(((short)(2)))]
    [Guid("15B16823-42CF-4876-815C-CBC5FE619570")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class LicManagerClass : ILicManager, LicManager
    {

        /// <summary>
        /// extern with virtual makes the runtime route this call to the COM object instead of to a
        /// managed body.
        /// </summary>
        [DispId(1)]
        public virtual extern void AddLicenseKey([MarshalAs(UnmanagedType.BStr)] string licenseKey);

        [DispId(2)]
        public virtual extern void ActivateLicenseOnline([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string errorMessage);

        [DispId(3)]
        public virtual extern void GetActivationLink([MarshalAs(UnmanagedType.BStr)] string licenseKey, [MarshalAs(UnmanagedType.BStr)] ref string ActivationLink);

        [DispId(4)]
        public virtual extern void SetActivationCode([MarshalAs(UnmanagedType.BStr)] string ActivationCode);

        [DispId(6)]
        public virtual extern void SetDeveloperLicenseKey([MarshalAs(UnmanagedType.BStr)] string devLicKey);

        [DispId(7)]
        public virtual extern DateTime GetRuntimeLicenseExpDate();

        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RequestTrialLicenseKey();

        /// <summary>
        /// As in ILicManager, licenseKey is filled by the server and email is passed in.
        /// </summary>
        [DispId(9)]
        public virtual extern void RequestTrialLicenseKeyEmail([MarshalAs(UnmanagedType.BStr)] out string licenseKey, [In(), MarshalAs(UnmanagedType.BStr)] string email);

        [DispId(10)]
        public virtual extern void DeactivateLicense([MarshalAs(UnmanagedType.BStr)] string licenseKey);
    }
}
