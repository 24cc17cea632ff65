/*
 * Declares an imported COM licence-management interface and three enumerations from an external
 * plate-recognition library so managed code can call into it. Each interface member is bound by
 * its DispId, and strings cross the boundary as BSTRs. Several members pass strings by ref or out
 * so that the library can write results back into the caller's variable, such as an error message
 * or an activation link.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DTKANPRLib {
    /// <summary>
    /// The Guid and TypeIdentifier attributes must match the library's own type definitions, or
    /// this embedded interface will not be treated as equivalent to it.
    /// </summary>
    [CompilerGenerated]
    [TypeIdentifier("e4fe8c9d-e1af-45fb-ab68-e6178a8ce669", "DTKANPRLib.ILicManager")]
    [Guid("11F82B1C-CBAB-4AB2-9870-7B1EF80321BB")]
    [ComImport]
    public interface ILicManager {
        [DispId(1)]
        void AddLicenseKey([MarshalAs(UnmanagedType.BStr)] [In] string licenseKey);
        [DispId(2)]
        void ActivateLicenseOnline([MarshalAs(UnmanagedType.BStr)] [In] string licenseKey, [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string errorMessage);
        [DispId(3)]
        void GetActivationLink([MarshalAs(UnmanagedType.BStr)] [In] string licenseKey, [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string ActivationLink);
        [DispId(5)]
        bool IsLicensed { [DispId(5)] get; }
        [DispId(6)]
        void SetDeveloperLicenseKey([MarshalAs(UnmanagedType.BStr)] [In] string devLicKey);
        [DispId(7)]
        DateTime GetRuntimeLicenseExpDate();
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestTrialLicenseKey();
        [DispId(9)]
        void RequestTrialLicenseKeyEmail([MarshalAs(UnmanagedType.BStr)] out string licenseKey, [MarshalAs(UnmanagedType.BStr)] [In] string email);
        [DispId(12)]
        void GetXValue(int valueID, [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string value);
    }

    [CompilerGenerated]
    [TypeIdentifier("9d42fcc7-fbfa-43cb-8d40-a6f0f6ae190c", "DTKANPRLib.ImageContrastLevelEnum")]
    public enum ImageContrastLevelEnum {
        ICL_Unknown,
        ICL_Low,
        ICL_Medium,
        ICL_High
    }

    [CompilerGenerated]
    [TypeIdentifier("9d42fcc7-fbfa-43cb-8d40-a6f0f6ae190c", "DTKANPRLib.PlateColorSchemaEnum")]
    public enum PlateColorSchemaEnum {
        PCS_Unknown,
        PCS_BlackOnWhite,
        PCS_WhiteOnBlack,
        PCS_All
    }

    [CompilerGenerated]
    [TypeIdentifier("9d42fcc7-fbfa-43cb-8d40-a6f0f6ae190c", "DTKANPRLib.PreciseModeEnum")]
    public enum PreciseModeEnum {
        PM_Normal,
        PM_Mode1,
        PM_Mode2,
        PM_Night,
        PM_Mode3
    }
}
