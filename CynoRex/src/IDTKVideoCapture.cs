/*
 * Declares the managed view of the native video capture component's dual interface. Through it,
 * .NET code lists video sources and codecs, selects them by name or index, starts and stops
 * capture from a device, file or IP camera, tunes rendering and reads motion zones.
 * VALMENOVideoCaptureClass implements it with extern members that carry the same DispIds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// Flags 4288 mark a dual, dispatchable, nonextensible interface; method order and DispIds must
    /// stay aligned with the native vtable.
    /// </summary>
    [TypeLibType(((short)(4288)))]
    [Guid("F4BEC944-C6FE-4CA4-BD12-16CE7078389A")]
    [ComImport()]
    public interface IDTKVideoCapture
    {

        /// <summary>
        /// -515 is the standard OLE DispId for a control's window handle, which comes back here as
        /// an int.
        /// </summary>
        [DispId(-515)]
        int HWND { get; }

        /// <summary>
        /// An indexed property getter surfaced as a method. VideoSourceCount gives the number of
        /// entries to query.
        /// </summary>
        [SpecialName]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VideoSources([In()] int index);

        [DispId(2)]
        int VideoSourceCount { get; }

        [DispId(3)]
        string CurVideoSourceName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4)]
        int CurVideoSourceIndex { get; set; }

        [DispId(5)]
        void StartCapture();

        [DispId(6)]
        void StopCapture();

        [DispId(7)]
        void ShowDeviceProperties();

        [DispId(8)]
        void ShowOutputProperties();

        /// <summary>
        /// fileName is marshaled as a BSTR, so a null string reaches the component as a null BSTR.
        /// </summary>
        [DispId(9)]
        void StartCaptureFromFile([MarshalAs(UnmanagedType.BStr)] string fileName);

        [SpecialName]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VideoCodecs([In()] int index);

        [DispId(11)]
        int VideoCodecCount { get; }

        [DispId(12)]
        string CurVideoCodecName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(13)]
        int CurVideoCodecIndex { get; set; }

        [DispId(14)]
        void ShowVideoCodecProperties();

        [DispId(15)]
        string OutputFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(16)]
        string IPCameraURL { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(17)]
        string IPCameraUser { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(18)]
        string IPCameraPassword { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(19)]
        int IPCameraFrameRate { get; set; }

        [DispId(20)]
        LicManager LicenseManager { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(21)]
        FrameReceivedTypeEnum FrameReceivedType { get; set; }

        [DispId(22)]
        int RenderFPSLimit { get; set; }

        [DispId(23)]
        bool RenderDisable { get; set; }

        /// <summary>
        /// Zone coordinates are left, top, right, bottom; each zone is addressed later by the same
        /// zoneID.
        /// </summary>
        [DispId(24)]
        void SetMotionDetectionZone(int zoneID, int left, int top, int right, int bottom, int sensitivity, int delay);

        /// <summary>
        /// SpecialName again turns an indexed property getter, keyed here by zoneID, into a method.
        /// </summary>
        [SpecialName]
        [DispId(25)]
        bool get_MotionZoneState([In()] int zoneID);

        /// <summary>
        /// YV12 keeps a full-size Y plane and two quarter-size chroma planes, so a 640 by 480 frame
        /// uses 307,200 bytes plus two 76,800-byte planes. The RGB32 output needs 640 × 480 × 4 =
        /// 1,228,800 bytes, and long keeps 64-bit addresses whole.
        /// </summary>
        [DispId(26)]
        void ConvertYV12toRGB32(long yv12_buffer1, long yv12_buffer2, long yv12_buffer3, int width, int height, long outputBuffer);
    }
}
