/*
 * Pixel layouts for frame buffers, numbered 0 to 3.
 */
namespace CynoRex
{
    public enum ImageBufferFormatEnum
    {
        IBF_Unknown,
        IBF_RGB,
        IBF_GRAYSCALE,
        IBF_YUV,
        /// <summary>
        /// Another name for IBF_YUV, so both have the value 3.
        /// </summary>
        valmenoImageBufferYV12 = IBF_YUV,
    }
}
