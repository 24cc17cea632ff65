/*
 * Bundles a LicensePlate with its frame and plate images, and optionally the camera, into one
 * object.
 */
namespace LPPASS
{
    using DWLPRSrv;
    using ObnoRel;
    using System;
    using System.Drawing;

    internal class CameraControlParams : IDisposable
    {
        public LicensePlate Plate;
        public Image FrameImage;
        public Image PlateImage;
        public DWLPRSrv.ICamera Camera;

        /// <summary>
        /// Leaves Camera null.
        /// </summary>
        public CameraControlParams(LicensePlate plate, Image frameImage, Image plateImage)
        {
            this.Plate = plate;
            this.FrameImage = frameImage;
            this.PlateImage = plateImage;
        }

        public CameraControlParams(DWLPRSrv.ICamera iCamera, LicensePlate plate, Image frameImage, Image plateImage)
        {
            this.Camera = iCamera;

            this.Plate = plate;
            this.FrameImage = frameImage;
            this.PlateImage = plateImage;
        }

        /// <summary>
        /// The finalizer repeats Dispose's reference clearing.
        /// </summary>
        ~CameraControlParams()
        {
            Dispose();
        }

        /// <summary>
        /// Only sets the two image fields to null; the Image objects are not disposed here, and
        /// Plate and Camera stay set.
        /// </summary>
        public void Dispose()
        {
            FrameImage = null;
            PlateImage = null;
        }
    }
}
