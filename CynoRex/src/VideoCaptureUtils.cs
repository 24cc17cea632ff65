using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// Coclass interface of the codec-list component; it shares the IID of IVideoCaptureUtils.
    /// </summary>
    [Guid("984E9675-CAC7-4833-A4DF-44870277682C")]
    [CoClass(typeof(VideoCaptureUtilsClass))]
    [ComImport()]
    public interface VideoCaptureUtils : IVideoCaptureUtils
    {
    }
}
