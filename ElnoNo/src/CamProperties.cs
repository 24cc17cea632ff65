/*
 * Holds one camera's settings as a plain object that XmlSerializer saves and loads through its
 * public read-write properties, so each such property name is an element name in the saved file.
 * The constructor sets the defaults and a fresh uppercase GUID; on loading, the serializer runs it
 * first and then overwrites only the properties found in the file, so any setting absent from a
 * file keeps its default. Duplicate builds a new object the same way and copies chosen settings
 * across, using CopyThroughXml for the motion zones and presets so the copy shares no objects with
 * the source. The DVR size limit is kept twice, in megabytes as a saved property and in bytes as a
 * read-only value, and the size setter keeps the two in step.
 */
using System;
using System.Collections.Generic;
using DTKANPRLib;
using ObnoRel;
using System.Xml.Serialization;
using DWLPRSrv;
using System.Drawing;
using MilestoneLib;
using System.Reflection;

namespace ElnoNo
{
    /// <summary>
    /// Per-camera settings saved to XML; renaming is excluded so member names stay the same as the
    /// saved element names.
    /// </summary>
    [Serializable]
    [Obfuscation(Feature="renaming", Exclude=true)]
    public class CamProperties
    {

        // we need to know options for every video source
        public static int CAMOPT_PRESET_DAY = 0;
        /// <summary>
        /// Index of the night preset in CamPresets, next to CAMOPT_PRESET_DAY at index 0; these
        /// three static fields are not written to the saved XML, since XmlSerializer skips static
        /// members.
        /// </summary>
        public static int CAMOPT_PRESET_NIGHT = 1;
        /// <summary>
        /// It sizes the camOptPresets array when each instance is created, but the constructor
        /// fills indices 0 and 1 by hand, so with a larger count the extra slots stay null until a
        /// preset is put there.
        /// </summary>
        public static int CAMOPT_PRESET_COUNT = 2; // make sure to add one preset here

        /// <summary>
        /// The live control is never saved; this private field is not seen by XmlSerializer anyway,
        /// and the [XmlIgnore] on the public CamControl property is what keeps it out of the file.
        /// </summary>
        [XmlIgnore]
        private CamControl camControl;

        private bool m_enabled;
        private string m_id;
        private string m_name;

        private CameraModelType m_cameraModel = CameraModelType.OTHER;
        private CameraType m_cameraType = CameraType.LocalDevice;
        private string m_VideoFileName; // for saving videofile names
        private string m_VideoSourceName; // max length - 16, default: ""
        // IP Camera properties
        private string m_IPCamProtocol; // HTTP, HTTPS
        private string m_IPCamIPAddress;
        private int m_IPCamPort;
        private string m_IPCamURL;
        private string m_IPCamUser;
        private string m_IPCamPassword;
        private int m_IPCamFPS;
        private bool m_IPCamMJPEG;
        //  rendering properties
        private bool m_LimitRenderFPS;
        private int m_RenderFPS;
        private bool m_RecognitionOnMotion;
        // DVR properties
        private bool m_DVREnabled;
        private bool m_DVRDeleteOldFilesBySizeEnabled;
        private int m_DVRDeleteOldFilesBySize;
        /// <summary>
        /// Derived from m_DVRDeleteOldFilesBySize and not saved; it is recomputed only in the
        /// constructor and in the DVRDeleteOldFilesBySize setter, so writing
        /// m_DVRDeleteOldFilesBySize directly would leave it stale.
        /// </summary>
        [XmlIgnore]
        private long m_DVRDeleteOldFilesBySizeBytes;
        private bool m_DVRDeleteOldFilesByDaysEnabled;
        private int m_DVRDeleteOldFilesByDays;
        // dots22 properties
        private int m_minCharHeight;
        private int m_maxCharHeight;
        private string m_contryCodes; // comma-separated country codes
        private PlateColorSchemaEnum m_plateColorSchema;
        private ImageContrastLevelEnum m_contrastLevel;
        private PreciseModeEnum m_preciseMode;
        private int deviationAngle;
        private int rotateAngle;
        private bool deinterlace;
        private bool deinterlacedSource;
        private AccuracyLevelEnum accuracyLevel;
        private bool bZoneRectangle;
        private int zoneX;
        private int zoneY;
        private int zoneWidth;
        private int zoneHeight;
        private bool bZoneMaskBitmap;
        private string zomeMaskBitmapFile;
        private int m_plateRepeatTimeout;
        private bool m_LPREnabled;
        // save plates
        private bool bSavePlatesWithCCOnly;
        private int plateLengthFrom;
        private int plateLengthTo;
        private int recognitionFPSLimit;
        // masking
        private List<Point> maskPoints;
        private List<MotionZoneSettings> motionZones;
        //
        private bool m_bGrayscale;
        // 
        // GPS
        double mGPSLattitude;
        double mGPSLongitude;
        //
        private CamOptionsPreset[] camOptPresets = new CamOptionsPreset[CAMOPT_PRESET_COUNT];
        //
        private bool mSwitchDayNightByGPS;
        private bool mSwitchDayNightByGPSLPR;
        // sensors
        private bool bUseSensor;
        private string sensorName;
        private int sensorPin;
        //
        private int selCamOptPreset;
        //
        private bool mEnableCameraOptions;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and calls it for every loaded
        /// camera, so each default below is also the value of any setting missing from a saved
        /// file, and the GUID made here is replaced when the file holds an Id.
        /// </summary>
        public CamProperties()
        {
            this.m_enabled = true;
            // Every new camera gets a new uppercase GUID, including the copies made by Duplicate.
            this.m_id = System.Guid.NewGuid().ToString().ToUpper();
            this.m_name = "New Camera";
            this.m_cameraType = CameraType.LocalDevice;
            this.m_cameraModel = CameraModelType.OTHER;
            this.m_VideoSourceName = "";
            // IP Camera properties
            this.m_IPCamProtocol = "HTTP";
            // Port 80 pairs with the default "HTTP" protocol; Duplicate copies protocol and port
            // together, so a copied camera keeps the same pair.
            this.m_IPCamPort = 80;
            this.m_IPCamIPAddress = "";
            this.m_IPCamURL = "";
            this.m_IPCamUser = "";
            this.m_IPCamPassword = "";
            this.m_IPCamFPS = 20;
            this.m_IPCamMJPEG = true;
            //
            this.m_bGrayscale = false;
            //  rendering properties
            this.m_LimitRenderFPS = false;
            this.m_RenderFPS = 5;
            this.m_RecognitionOnMotion = false;
            // DVR properties
            this.m_DVRDeleteOldFilesBySizeEnabled = true;
            this.m_DVRDeleteOldFilesBySize = 1024;
            // 1024 MB times 1024 times 1024 is 1073741824 bytes. The long literals keep the
            // product from overflowing int.
            this.m_DVRDeleteOldFilesBySizeBytes = this.m_DVRDeleteOldFilesBySize * 1024L * 1024L;
            this.m_DVRDeleteOldFilesByDaysEnabled = true;
            this.m_DVRDeleteOldFilesByDays = 30;
            this.m_DVREnabled = false;
            // dots22 settings
            this.m_minCharHeight = 12;
            this.m_maxCharHeight = 64;
            // Written straight to the field, so the ContryCodes setter's trimming and uppercasing
            // do not run; the default is already in that form, uppercase with no spaces.
            this.m_contryCodes = "LV,LT,EE";
            this.m_plateColorSchema = PlateColorSchemaEnum.PCS_BlackOnWhite;
            this.m_contrastLevel = ImageContrastLevelEnum.ICL_Medium;
            this.m_preciseMode = PreciseModeEnum.PM_Normal;
            deviationAngle = 20;
            rotateAngle = 0;
            deinterlace = false;
            deinterlacedSource = false;
            accuracyLevel = AccuracyLevelEnum.AL_High;

            plateLengthFrom = 2;
            plateLengthTo = 10;
            recognitionFPSLimit = 0;
            m_plateRepeatTimeout = 30;
            m_LPREnabled = true;
            // save plates
            bSavePlatesWithCCOnly = false;
            // sensors
            bUseSensor = false;
            sensorName = "";
            sensorPin = 1;
            // masking
            maskPoints = new List<Point>();
            motionZones = new List<MotionZoneSettings>();

            // The constructor fills both slots, so CamPresets has no null entries until the array
            // is replaced.
            int i = 0;

            // Slot 0 (CAMOPT_PRESET_DAY) is named "1" and slot 1 (CAMOPT_PRESET_NIGHT) is named
            // "2"; the names are plain strings and nothing here ties them to the index constants.
            camOptPresets[i] = new CamOptionsPreset();
            camOptPresets[i].Name = "1"; i++;
            camOptPresets[i] = new CamOptionsPreset();
            camOptPresets[i].Name = "2"; i++;
            mGPSLattitude = 0;
            mGPSLongitude = 0;
            mSwitchDayNightByGPS = false;
            // Fields not set here keep the C# defaults: no zone rectangle, zone at 0,0 with size
            // 0, null mask bitmap file, null video file name, SwitchDayNightByGPSLPR false,
            // SelCamPreset 0 (the day slot) and null Milestone strings.
            mEnableCameraOptions = false;
        }

        /// <summary>
        /// Copies the settings into a camera with a new Id. The IP Camera properties are copied,
        /// but Enabled, the Milestone settings, the DVR and render settings, plate length, the FPS
        /// limit, SelCamPreset and SwitchDayNightByGPSLPR keep their defaults.
        /// </summary>
        public CamProperties Duplicate()
        {
            // The new object's constructor supplies the fresh Id and every default that the
            // copying below does not overwrite.
            CamProperties p = new CamProperties();
            p.m_name = this.m_name;
            p.m_cameraModel = this.m_cameraModel;
            p.m_cameraType = this.m_cameraType;
            p.m_VideoSourceName = this.m_VideoSourceName;
            // IP Camera properties
            p.m_IPCamProtocol = this.m_IPCamProtocol;
            p.m_IPCamIPAddress = this.m_IPCamIPAddress;
            p.m_IPCamPort = this.m_IPCamPort;
            p.m_IPCamURL = this.m_IPCamURL;
            p.m_IPCamUser = this.m_IPCamUser;
            p.m_IPCamPassword = this.m_IPCamPassword;
            p.m_IPCamFPS = this.m_IPCamFPS;
            p.m_IPCamMJPEG = this.m_IPCamMJPEG;
            // dots 22 settings
            p.m_minCharHeight = this.m_minCharHeight;
            p.m_maxCharHeight = this.m_maxCharHeight;
            p.m_contryCodes = this.m_contryCodes;
            p.m_plateColorSchema = this.m_plateColorSchema;
            p.m_contrastLevel = this.m_contrastLevel;
            p.m_preciseMode = this.m_preciseMode;
            p.deviationAngle = this.deviationAngle;
            p.rotateAngle = this.rotateAngle;
            p.deinterlace = this.deinterlace;
            p.deinterlacedSource = this.deinterlacedSource;
            p.accuracyLevel = this.accuracyLevel;
            p.bZoneRectangle = this.bZoneRectangle;
            p.zoneX = this.zoneX;
            p.zoneY = this.zoneY;
            p.zoneWidth = this.zoneWidth;
            p.zoneHeight = this.zoneHeight;
            p.bZoneMaskBitmap = this.bZoneMaskBitmap;
            p.zomeMaskBitmapFile = this.zomeMaskBitmapFile;
            p.m_plateRepeatTimeout = this.m_plateRepeatTimeout;
            p.m_LPREnabled = this.m_LPREnabled;
            // save plates
            p.bSavePlatesWithCCOnly = this.bSavePlatesWithCCOnly;
            // masking
            p.maskPoints = new List<Point>(this.maskPoints);
            // The zones and presets are copies of their own, so that editing them in one camera
            // leaves the other as it is.
            p.motionZones = CopyThroughXml(this.motionZones);
            //
            p.m_bGrayscale = m_bGrayscale;
            // sensors
            p.bUseSensor = bUseSensor;
            p.sensorName = sensorName;
            p.sensorPin = sensorPin;
            // presets
            p.camOptPresets = CopyThroughXml(this.camOptPresets);
            p.mGPSLattitude = mGPSLattitude;
            p.mGPSLongitude = mGPSLongitude;
            p.mSwitchDayNightByGPS = mSwitchDayNightByGPS;
            p.mEnableCameraOptions = mEnableCameraOptions;
            return p;
        }

        /// <summary>
        /// A copy made through the XML the settings are saved in.
        /// </summary>
        static T CopyThroughXml<T>(T value)
        {
            // A serializer is built for typeof(T) on every call, here List<MotionZoneSettings> or
            // CamOptionsPreset[]; T must be a type XmlSerializer can handle, or this constructor
            // throws.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The XML stays in memory as a string; nothing is written to disk.
            System.IO.StringWriter xml = new System.IO.StringWriter();
            serializer.Serialize(xml, value);
            // Deserializing creates new objects, so the copy holds only what the serializer
            // writes, the public read-write members; anything else in each element comes from its
            // type's constructor.
            return (T)serializer.Deserialize(new System.IO.StringReader(xml.ToString()));
        }

        // Is enabled (like channel list)
        public bool Enabled
        {
            get { return this.m_enabled; }
            set { this.m_enabled = value; }
        }

        // using sensors
        public bool UseSensor
        {
            get { return this.bUseSensor; }
            set { this.bUseSensor = value; }
        }

        public string SensorName
        {
            get { return this.sensorName; }
            set { this.sensorName = value; }
        }

        /// <summary>
        /// The constructor sets the pin to 1 and the sensor name to ""; nothing here range-checks
        /// the pin.
        /// </summary>
        public int SensorPin
        {
            get { return this.sensorPin; }
            set { this.sensorPin = value; }
        }

        [XmlIgnore]
        public CamControl CamControl
        {
            get { return this.camControl; }
            set { this.camControl = value; }
        }

        /// <summary>
        /// The public setter is what lets XmlSerializer save and reload the Id, so a loaded camera
        /// gets its saved Id back in place of the GUID made by the constructor.
        /// </summary>
        public string Id
        {
            get { return this.m_id; }
            set { this.m_id = value; }
        }

        public string Name
        {
            get { return this.m_name; }
            set { this.m_name = value; }
        }

        public CameraType Type 
        {
            get { return this.m_cameraType; }
            set { this.m_cameraType = value; }
        }

        public int MinCharHeight
        {
            get { return this.m_minCharHeight; }
            set { this.m_minCharHeight = value; }
        }

        public int MaxCharHeight
        {
            get { return this.m_maxCharHeight; }
            set { this.m_maxCharHeight = value; }
        }

        /// <summary>
        /// Reading returns the stored form, so after setting " lv,lt " the getter gives "LV,LT".
        /// </summary>
        public string ContryCodes
        {
            get
            {
                return this.m_contryCodes;
            }
            // Stored trimmed and uppercased, so "lv, lt" becomes "LV, LT"; spaces after commas are
            // kept and a null value throws.
            set { this.m_contryCodes = value.Trim().ToUpper(); }
        }

        public String VideoSourceName
        {
            get { return this.m_VideoSourceName; }
            set { this.m_VideoSourceName = value; }
        }

        public String VideoFileName
        {
            get { return this.m_VideoFileName; }
            set { this.m_VideoFileName = value; }
        }

        /* Milestone camera properties */
        public string MilestoneServer { get; set; }
        /// <summary>
        /// These Milestone properties have no backing fields and no constructor defaults, so a new
        /// camera starts with null strings and the enum's default value; Duplicate copies none of
        /// them.
        /// </summary>
        public string MilestoneUser { get; set; }
        public string MilestonePassword { get; set; }
        public MilestoneAuthMethod MilestoneAuthMethod { get; set; }
        public string MilestoneCameraID { get; set; }

        /* IP Camera properties */
        public string IPCamProtocol
        {
            get { return this.m_IPCamProtocol; }
            set { this.m_IPCamProtocol = value; }
        }

        public string IPCamIPAddress
        {
            get { return this.m_IPCamIPAddress; }
            set { this.m_IPCamIPAddress = value; }
        }

        public int IPCamPort
        {
            get { return this.m_IPCamPort; }
            set { this.m_IPCamPort = value; }
        }

        public string IPCamURL
        {
            get { return this.m_IPCamURL; }
            set { this.m_IPCamURL = value; }
        }

        public string IPCamUser
        {
            get { return this.m_IPCamUser; }
            set { this.m_IPCamUser = value; }
        }

        public string IPCamPassword
        {
            get { return this.m_IPCamPassword; }
            set { this.m_IPCamPassword = value; }
        }
        /// <summary>
        /// Default 20, and copied by Duplicate, unlike RenderFPS whose default is 5 and which a
        /// copy does not take over.
        /// </summary>
        public int IPCamFPS
        {
            get { return this.m_IPCamFPS; }
            set { this.m_IPCamFPS = value; }
        }
        public bool IPCamMJPEG
        {
            get { return this.m_IPCamMJPEG; }
            set { this.m_IPCamMJPEG = value; }
        }


        public bool LimitRenderFPS
        {
            get { return this.m_LimitRenderFPS; }
            set { this.m_LimitRenderFPS = value; }
        }

        /* Rendering properties */
        public int RenderFPS
        {
            get { return this.m_RenderFPS; }
            set { this.m_RenderFPS = value; }
        }

        public int PlateRepeatTimeout
        {
            get { return this.m_plateRepeatTimeout; }
            set { this.m_plateRepeatTimeout = value; }
        }


        public bool Grayscale
        {
            get { return this.m_bGrayscale; }
            set { this.m_bGrayscale = value; }
        }

        public bool LPREnabled
        {
            get { return this.m_LPREnabled; }
            set { this.m_LPREnabled = value; }
        }

        //
        public int RotateAngle
        {
            get { return this.rotateAngle; }
            set { this.rotateAngle = value; }
        }
        public int DeviationAngle
        {
            get { return this.deviationAngle; }
            set { this.deviationAngle = value; }
        }
        /// <summary>
        /// Exposed as an int for binding and XML, and cast back unchecked, so any number is
        /// accepted.
        /// </summary>
        public int PreciseMode
        {
            get { return (int)this.m_preciseMode; }
            set { this.m_preciseMode = (PreciseModeEnum)value; }
        }
        /// <summary>
        /// Like PreciseMode, this and ContrastLevel are saved as plain numbers, so a saved file's
        /// meaning depends on the numeric values of PlateColorSchemaEnum and
        /// ImageContrastLevelEnum; setting 7 stores (PlateColorSchemaEnum)7 and reads back as 7
        /// even if no member has that value.
        /// </summary>
        public int PlateColorSchema
        {
            get { return (int)this.m_plateColorSchema; }
            set { this.m_plateColorSchema = (PlateColorSchemaEnum)value; }
        }
        public int ContrastLevel
        {
            get { return (int)this.m_contrastLevel; }
            set { this.m_contrastLevel = (ImageContrastLevelEnum)value; }
        }
        public bool Deinterlace
        {
            get { return deinterlace; }
            set { this.deinterlace = value; }
        }
        public bool DeinterlacedSource
        {
            get { return deinterlacedSource; }
            set { this.deinterlacedSource = value; }
        }
        /// <summary>
        /// Typed as the enum itself, so XmlSerializer writes the member name here, and a name the
        /// enum lacks makes loading fail, unlike the int-typed properties above.
        /// </summary>
        public AccuracyLevelEnum AccuracyLevel
        {
            get { return accuracyLevel; }
            set { this.accuracyLevel = value; }
        }

        /// <summary>
        /// This flag and the four zone values below are stored independently; all start at false or
        /// 0, and none is checked against the others or a frame size here.
        /// </summary>
        public bool ZoneRectangle
        {
            get { return this.bZoneRectangle; }
            set { this.bZoneRectangle = value; }
        }
        public int ZoneX
        {
            get { return this.zoneX; }
            set { this.zoneX = value; }
        }
        public int ZoneY
        {
            get { return this.zoneY; }
            set { this.zoneY = value; }
        }
        public int ZoneWidth
        {
            get { return this.zoneWidth; }
            set { this.zoneWidth = value; }
        }
        public int ZoneHeight
        {
            get { return this.zoneHeight; }
            set { this.zoneHeight = value; }
        }
        /// <summary>
        /// Only the path of the mask bitmap is stored, in ZomeMaskBitmapFile; the image itself is
        /// not part of these settings.
        /// </summary>
        public bool ZoneMaskBitmap
        {
            get { return this.bZoneMaskBitmap; }
            set { this.bZoneMaskBitmap = value; }
        }
        public String ZomeMaskBitmapFile
        {
            get { return this.zomeMaskBitmapFile; }
            set { this.zomeMaskBitmapFile = value; }
        }

        public bool SavePlatesWithCCOnly
        {
            get { return this.bSavePlatesWithCCOnly; }
            set { this.bSavePlatesWithCCOnly = value; }
        }

        public int PlateLengthFrom
        {
            get { return this.plateLengthFrom; }
            set { this.plateLengthFrom = value; }
        }
        public int PlateLengthTo
        {
            get { return this.plateLengthTo; }
            set { this.plateLengthTo = value; }
        }

        public int RecognitionFPSLimit
        {
            get { return this.recognitionFPSLimit; }
            set { this.recognitionFPSLimit = value; }
        }

        /// <summary>
        /// The getter returns the list itself, so callers edit this camera's mask in place;
        /// Duplicate copies it with the List constructor, which throws on null, so the list must
        /// not be set to null before duplicating.
        /// </summary>
        public List<Point> MaskPoints
        {
            get { return this.maskPoints; }
            set { this.maskPoints = value; }
        }

        public List<MotionZoneSettings> MotionZones
        {
            get { return this.motionZones; }
            set { this.motionZones = value; }
        }

        /// <summary>
        /// The array itself is returned, not a copy. Loading from XML sets a new array built from
        /// the saved elements, so its length follows the file and may differ from
        /// CAMOPT_PRESET_COUNT.
        /// </summary>
        public CamOptionsPreset[] CamPresets
        {
            get { return camOptPresets; }
            set { camOptPresets = value; }
        }

        /// <summary>
        /// Index into CamPresets; it is not range-checked against CAMOPT_PRESET_COUNT.
        /// </summary>
        public int SelCamPreset
        {
            // The default 0 selects the CAMOPT_PRESET_DAY slot.
            get { return this.selCamOptPreset; }
            set { this.selCamOptPreset = value; }
        }

        public bool DVREnabled
        {
            get { return this.m_DVREnabled; }
            set { this.m_DVREnabled = value; }
        }

        public bool DVRDeleteOldFilesBySizeEnabled
        {
            get { return this.m_DVRDeleteOldFilesBySizeEnabled; }
            set { this.m_DVRDeleteOldFilesBySizeEnabled = value; }
        }

        /// <summary>
        /// Example: 2048 MB gives 2048 * 1048576 = 2147483648 bytes, one more than int.MaxValue,
        /// which is why the product is taken in long; a negative size gives a negative byte limit.
        /// </summary>
        public int DVRDeleteOldFilesBySize
        {
            get { return this.m_DVRDeleteOldFilesBySize; }
            // Setting the size also updates the byte limit; the XML loader depends on this because
            // the byte field is not saved.
            set
            {
                this.m_DVRDeleteOldFilesBySize = value;
                this.m_DVRDeleteOldFilesBySizeBytes = value * 1024L * 1024L;
            }
        }

        /// <summary>
        /// Read-only and ignored, so it is never saved; its value follows the last
        /// DVRDeleteOldFilesBySize set, or the constructor default of 1073741824.
        /// </summary>
        [XmlIgnore]
        public long DVRDeleteOldFilesBySizeBytes
        {
            get { return this.m_DVRDeleteOldFilesBySizeBytes; }
        }

        public bool DVRDeleteOldFilesByDaysEnabled
        {
            get { return this.m_DVRDeleteOldFilesByDaysEnabled; }
            set { this.m_DVRDeleteOldFilesByDaysEnabled = value; }
        }

        /// <summary>
        /// Default 30 days, kept apart from the size limit; each has its own enable flag, and both
        /// flags default to true.
        /// </summary>
        public int DVRDeleteOldFilesByDays
        {
            get { return this.m_DVRDeleteOldFilesByDays; }
            set { this.m_DVRDeleteOldFilesByDays = value; }
        }

        public CameraModelType CameraModelType
        {
            get { return this.m_cameraModel; }
            set { this.m_cameraModel = value; }
        }

        public bool RecognitionOnMotion
        {
            get { return this.m_RecognitionOnMotion; }
            set { this.m_RecognitionOnMotion = value; }
        }

        /// <summary>
        /// Both coordinates default to 0 and are saved as doubles; Duplicate copies them along with
        /// SwitchDayNightByGPS, which defaults to false.
        /// </summary>
        public double GPSLattitude
        {
            get { return this.mGPSLattitude; }
            set { this.mGPSLattitude = value; }
        }

        public double GPSLongitude
        {
            get { return this.mGPSLongitude; }
            set { this.mGPSLongitude = value; }
        }

        public bool SwitchDayNightByGPS
        {
            get { return this.mSwitchDayNightByGPS; }
            set { this.mSwitchDayNightByGPS = value; }
        }

        /// <summary>
        /// Unlike SwitchDayNightByGPS, this flag is not set in the constructor and starts false
        /// from the C# default.
        /// </summary>
        public bool SwitchDayNightByGPSLPR
        {
            get { return this.mSwitchDayNightByGPSLPR; }
            set { this.mSwitchDayNightByGPSLPR = value; }
        }

        /// <summary>
        /// Defaults to false in the constructor and is copied by Duplicate.
        /// </summary>
        public bool EnableCameraOptions
        {
            get { return this.mEnableCameraOptions; }
            set { this.mEnableCameraOptions = value; }
        }

    }
}
