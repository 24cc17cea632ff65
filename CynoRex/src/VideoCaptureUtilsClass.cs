/*
 * Binds the COM class with this GUID to managed code through IVideoCaptureUtils. Its single extern
 * getter forwards to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;

namespace CynoRex
{
    [TypeLibType(((short)(2)))]
    [Guid("B20E277D-DC7F-4FC6-80C0-64D681F4E346")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class VideoCaptureUtilsClass : IVideoCaptureUtils, VideoCaptureUtils
    {

        /// <summary>
        /// Must keep DispId 3 and the get_ form of the interface member so calls resolve to the
        /// same indexed property.
        /// </summary>
        [SpecialName]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_VideoCodecs([In()] int index);
    }
}
