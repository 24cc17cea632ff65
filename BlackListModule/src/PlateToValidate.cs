using System.Drawing;
using ObnoRel;
using DWLPRSrv;

namespace BlackListModule
{
    /// <summary>
    /// A recognised plate waiting for the checker thread, with the images and the camera that came with it.
    /// </summary>
    public class PlateToValidate
    {
        public LicensePlate plate;
        public Image frameImage;
        public Image plateImage;
        public ICamera cam;

        public PlateToValidate(LicensePlate plate, Image frameImage, Image plateImage, ICamera cam)
        {
            this.plate = plate;
            this.frameImage = frameImage;
            this.plateImage = plateImage;
            this.cam = cam;
        }
    }
}
