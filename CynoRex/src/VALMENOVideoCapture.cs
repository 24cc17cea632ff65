using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// Coclass interface of the capture control: its methods and properties and its events under
    /// one name; it shares the IID of IDTKVideoCapture.
    /// </summary>
    [Guid("F4BEC944-C6FE-4CA4-BD12-16CE7078389A")]
    [CoClass(typeof(VALMENOVideoCaptureClass))]
    [ComImport()]
    public interface VALMENOVideoCapture : IDTKVideoCapture, _IDTKVideoCaptureEvents_Event
    {
    }
}
