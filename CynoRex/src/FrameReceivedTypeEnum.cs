/*
 * Two frame delivery modes, numbered 0 and 1.
 */
namespace CynoRex
{
    public enum FrameReceivedTypeEnum
    {
        FRT_HBitmap,
        FRT_Buffer,
        /// <summary>
        /// Another name for value 1, the same as FRT_Buffer.
        /// </summary>
        valmenoFrameReceivedFast = FRT_Buffer,
    }
}
