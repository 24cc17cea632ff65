using System;

namespace ObnoRel
{
    /// <summary>
    /// A photo of a wagon: the archive path of the image, the camera and when it was taken.
    /// </summary>
    [Serializable]
    public class WagonPhotoRecord : IDWDataRecord
    {
        public long ID { get; set; }

        public int wagon_id;
        public string image_path;
        public int camera_id;
        public DateTime dt;
        public int msec;
    }
}
