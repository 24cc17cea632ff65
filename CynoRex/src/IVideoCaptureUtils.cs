/*
 * Imports a COM interface with one dispatch member that maps an integer index to a BSTR string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CynoRex
{
    [TypeLibType(((short)(4288)))]
    [Guid("984E9675-CAC7-4833-A4DF-44870277682C")]
    [ComImport()]
    public interface IVideoCaptureUtils
    {

        /// <summary>
        /// SpecialName with the get_ prefix marks this as a property getter, so VideoCodecs is an
        /// indexed property.
        /// </summary>
        [SpecialName]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VideoCodecs([In()] int index);
    }
}
