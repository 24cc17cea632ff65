using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// Coclass interface of the licence component; it shares the IID of ILicManager.
    /// </summary>
    [Guid("C8945832-23D7-4190-B7F5-CE244102C5C4")]
    [CoClass(typeof(LicManagerClass))]
    [ComImport()]
    public interface LicManager : ILicManager
    {
    }
}
