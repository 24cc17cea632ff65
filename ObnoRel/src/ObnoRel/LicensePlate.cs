/*
 * Holds one recognized license plate: its text and country, the camera and server it came from,
 * the plate's box and four corners, a confidence value, trend values, edit and delete flags, photo
 * paths and comments. All state lives in flat private fields. The properties expose some of those
 * fields as Rectangle, Point and ConfidenceLevel values and convert in both directions. CopyFrom
 * carries only the capture time, source identity and photo paths from another record. The untyped
 * Tag can hold caller data that is never serialized.
 */
using System;
using System.Drawing;

namespace ObnoRel
{
    /// <summary>
    /// Serialization stores these private fields by name, so renaming or retyping a field changes
    /// what older serialized data maps to.
    /// </summary>
    [Serializable]
    public class LicensePlate : IDWDataRecord
    {
        private long id;
        /// <summary>
        /// The constructor overwrites this with DateTime.Now, so a new record is stamped with its
        /// local creation time rather than MinValue.
        /// </summary>
        private DateTime dt = DateTime.MinValue;

        private int camera_id;
        private string server_name = "";
        private string camera_name = "";
        private string server_hardware_id = "";
        private string camera_guid = "";
        private string camera_milestone_guid = "";

        private int server_id;
        private string number = "";
        private string country_code = "";

        /// <summary>
        /// The box is stored as edges, not as position plus size, and PlateRectangle converts
        /// between the two forms.
        /// </summary>
        private int plate_left;
        private int plate_right;
        private int plate_top;
        private int plate_bottom;

        private int plate_corner1x;
        private int plate_corner1y;
        private int plate_corner2x;
        private int plate_corner2y;
        private int plate_corner3x;
        private int plate_corner3y;
        private int plate_corner4x;
        private int plate_corner4y;

        /// <summary>
        /// Kept as a plain int and cast to and from ConfidenceLevel in ConfLevel, so any int,
        /// including one that matches no named member, round-trips unchanged.
        /// </summary>
        private int confidenceLevel;
        private string state = "";

        private int trendX;
        private int trendY;

        private bool edited;
        private bool deleted;

        private string edit_user = "";
        private DateTime edit_dt = DateTime.MinValue;

        private string full_photo_path = "";
        private string plate_photo_path = "";
        private string comments = "";

        private int accessID;
        private int accessDirection;

        [NonSerialized]
        public object Tag;

        /// <summary>
        /// Restates the field defaults and sets both timestamps to the current local time; the
        /// numeric fields and the camera, server and state strings keep their declared initial
        /// values.
        /// </summary>
        public LicensePlate()
        {
            number = "";
            country_code = "";
            dt = DateTime.Now;
            full_photo_path = "";
            plate_photo_path = "";

            edited = false;
            deleted = false;
            edit_user = "";
            edit_dt = DateTime.Now;

            confidenceLevel = 0;
            comments = "";
        }

        public long ID
        {
            get { return id; }
            set { id = value; }
        }

        public DateTime RegDateTime
        {
            get { return dt; }
            set { dt = value; }
        }

        public int CameraID
        {
            get { return camera_id; }
            set { camera_id = value; }
        }

        public int ServerID
        {
            get { return server_id; }
            set { server_id = value; }
        }

        public string LPRServerName
        {
            get { return server_name; }
            set { server_name = value; }
        }

        public string CameraName
        {
            get { return camera_name; }
            set { camera_name = value; }
        }

        public string LicensePlateNumber
        {
            get { return number; }
            set { number = value; }
        }

        public string CountryCode
        {
            get { return country_code; }
            set { country_code = value; }
        }

        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        public int AccessID
        {
            get { return accessID; }
            set { accessID = value; }
        }

        public int AccessDirection
        {
            get { return accessDirection; }
            set { accessDirection = value; }
        }

        /// <summary>
        /// Example: setting X=10, Y=20, Width=100, Height=30 stores left 10, top 20, right 110 and
        /// bottom 50. FromLTRB then rebuilds the same rectangle, with width 100 and height 30.
        /// </summary>
        public Rectangle PlateRectangle
        {
            get { return Rectangle.FromLTRB(plate_left, plate_top, plate_right, plate_bottom); }
            set 
            {
                plate_left = value.X;
                plate_top = value.Y;
                plate_right = value.X + value.Width;
                plate_bottom = value.Y + value.Height;
            }
        }

        public Point Corner1
        {
            get { return new Point(plate_corner1x, plate_corner1y); }
            set 
            {
                plate_corner1x = value.X;
                plate_corner1y = value.Y;
            }
        }

        public Point Corner2
        {
            get { return new Point(plate_corner2x, plate_corner2y); }
            set
            {
                plate_corner2x = value.X;
                plate_corner2y = value.Y;
            }
        }

        public Point Corner3
        {
            get { return new Point(plate_corner3x, plate_corner3y); }
            set
            {
                plate_corner3x = value.X;
                plate_corner3y = value.Y;
            }
        }

        public Point Corner4
        {
            get { return new Point(plate_corner4x, plate_corner4y); }
            set
            {
                plate_corner4x = value.X;
                plate_corner4y = value.Y;
            }
        }

        public ConfidenceLevel ConfLevel
        {
            // The cast does no range check; an out-of-range stored value comes back as an unnamed
            // enum value.
            get { return (ConfidenceLevel) confidenceLevel; }
            set { confidenceLevel = (int) value; }
        }

        public string State
        {
            get { return state; }
            set { state = value; }
        }

        public int TrendX
        {
            get { return trendX; }
            set { trendX = value; }
        }

        public int TrendY
        {
            get { return trendY; }
            set { trendY = value; }
        }

        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        /// <summary>
        /// This getter and the ServerUID, CameraMilestoneUID and ModifyUserName getters turn a
        /// stored null into "". The other string properties return null if null was assigned.
        /// </summary>
        public string CameraUID
        {
            get { return (camera_guid == null) ? "" : camera_guid; }
            set { camera_guid = value; }
        }

        public string CameraMilestoneUID
        {
            get { return (camera_milestone_guid == null) ? "" : camera_milestone_guid; }
            set { camera_milestone_guid = value; }
        }

        public string ServerUID
        {
            get { return (server_hardware_id == null) ? "" : server_hardware_id; }
            set { server_hardware_id = value; }
        }

        public string ModifyUserName
        {
            get { return (edit_user == null) ? "" : edit_user; }
            set { edit_user = value; }
        }

        public DateTime ModifyDateTime
        {
            get { return edit_dt; }
            set { edit_dt = value; }
        }

        public string PhotoPath
        {
            get { return full_photo_path; }
            set { full_photo_path = value; }
        }

        public string PlatePhotoPath
        {
            get { return plate_photo_path; }
            set { plate_photo_path = value; }
        }

        /// <summary>
        /// Anything that formats the record with ToString shows only the plate number, or null if
        /// the number was set to null.
        /// </summary>
        public override string ToString()
        {
            return number;
        }

        /// <summary>
        /// A null source leaves this record unchanged. The ID, number, country, geometry,
        /// confidence, access values, trend, state, comments and edit fields are not copied.
        /// Because the UID values are read through their getters, a null UID on the source arrives
        /// here as "".
        /// </summary>
        public void CopyFrom(LicensePlate srcPlateRec)
        {
            if (srcPlateRec != null)
            {
                this.RegDateTime = srcPlateRec.RegDateTime;
                this.CameraUID = srcPlateRec.CameraUID;
                this.CameraMilestoneUID = srcPlateRec.CameraMilestoneUID;
                this.CameraName = srcPlateRec.CameraName;
                this.ServerUID = srcPlateRec.ServerUID;
                this.LPRServerName = srcPlateRec.LPRServerName;
                this.PhotoPath = srcPlateRec.PhotoPath;
                this.PlatePhotoPath = srcPlateRec.PlatePhotoPath;
            }
        }
    }
}
