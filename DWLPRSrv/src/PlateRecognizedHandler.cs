using System.Windows.Forms;
using System.Drawing;
using ObnoRel;

namespace DWLPRSrv
{
    //This event is raised from camera when a license plate is recognized. The listeners will get the ObnoRel.LicensePlate, Image and PlateImage objects as a parameters. PlateImage might be null if there are no license plates in a frame.
    public delegate void PlateRecognizedHandler(object sender, LicensePlate plate, Image frameImage, Image plateImage);
}
