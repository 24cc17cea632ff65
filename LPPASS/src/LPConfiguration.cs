/*
 * Holds the settings for one gate module: sensor board and camera identifiers, per-direction open
 * and close triggers, gate position sensors and timers, output pins, a protection sensor and a
 * license-plate cool-down time. Save and Load store the object as XML through XmlSerializer, at a
 * path built once from USERPROFILE and the module ID and reused afterwards. Load deserializes into
 * a separate instance and moves its values over with CopyFrom, so this object and its LPPinAssign
 * instances remain the same objects.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace LPPASS
{
	[Serializable]
    public class LPConfiguration
	{
		#region private
		/// <summary>
		/// A member absent from the XML ends up with the initializer value given here, because Load
		/// copies every setting from a freshly constructed instance.
		/// </summary>
		private string m_sName = "";
		private string m_sSensorBoardGUID = "";
		private int m_nSensorDeviceID = 0;
		private string m_sEntranceCameraGUID = "";
		private string m_sExitCameraGUID = "";
		
		private bool m_bAOpenOnCamera = false;
		private bool m_bAOpenOnSMS = false;
		private LPPinAssign m_stAOpenOnPhEl = new LPPinAssign();
		private LPPinAssign m_stACloseOnPhEl = new LPPinAssign();
		/// <summary>
		/// Backs CaptureLPOnLeaveDirA despite the DirB in its name; m_bBCaptureLeaveDirA likewise
		/// backs CaptureLPOnLeaveDirB.
		/// </summary>
		private bool m_bACaptureLeaveDirB = false;

		private bool m_bBOpenOnCamera = false;
		private bool m_bBOpenOnSMS = false;
		private LPPinAssign m_stBOpenOnPhEl = new LPPinAssign();
		private LPPinAssign m_stBCloseOnPhEl = new LPPinAssign();
		private bool m_bBCaptureLeaveDirA = false;

		private LPPinAssign m_stGateClosedSensor = new LPPinAssign();
		private LPPinAssign m_stGateOpenedSensor = new LPPinAssign();

		private bool m_bGateClosedOnTimer = false;
		private bool m_bGateOpenedOnTimer = false;

		/// <summary>
		/// Timer values are milliseconds: 5000 is five seconds, and the autoclose default of 10000
		/// is ten.
		/// </summary>
		private int m_nGateClosedTimerMs = 5000;
		private int m_nGateOpenedTimerMs = 5000;

		private LPPinAssign m_stDO_GateOpen = new LPPinAssign();
		private LPPinAssign m_stDO_GateClose = new LPPinAssign();
	
		private bool m_bGateAutocloseTimer = false;
		private int m_nGateAutocloseTimerMs = 10000;

		private LPPinAssign m_stProtectionSensor = new LPPinAssign();
		private bool m_bStartAutomatically = false;
        
		/// <summary>
		/// Exposed as LicensePlateColdDownTimeInSecs, in seconds.
		/// </summary>
		private double mCarPassAllowedTimeSec = 20.0;
		#endregion
		#region methods
        /// <summary>
        /// Scalars are assigned, while each LPPinAssign is copied into the existing instance
        /// through its own CopyFrom, so references obtained earlier from the pin properties see the
        /// new values. configFile is not copied, so Load keeps the path this instance already
        /// resolved. A null i_poSrc throws NullReferenceException on the first line.
        /// </summary>
        public void CopyFrom(LPConfiguration i_poSrc)
        {
          Name = i_poSrc.Name;
          SensorBoardGUID = i_poSrc.SensorBoardGUID;
          SensorDeviceID = i_poSrc.SensorDeviceID;
          ExitCameraGUID = i_poSrc.ExitCameraGUID;
          EntranceCameraGUID = i_poSrc.EntranceCameraGUID;
          OpenOnCameraDirA = i_poSrc.OpenOnCameraDirA;
          OpenOnSMSDirA = i_poSrc.OpenOnSMSDirA;
          PinOpenOnSensorDirA.CopyFrom(i_poSrc.PinOpenOnSensorDirA);
          PinCloseOnSensorDirA.CopyFrom(i_poSrc.PinCloseOnSensorDirA);
          CaptureLPOnLeaveDirA = i_poSrc.CaptureLPOnLeaveDirA;
          OpenOnCameraDirB = i_poSrc.OpenOnCameraDirB;
          OpenOnSMSDirB = i_poSrc.OpenOnSMSDirB;
          PinOpenOnSensorDirB.CopyFrom(i_poSrc.PinOpenOnSensorDirB);
          PinCloseOnSensorDirB.CopyFrom(i_poSrc.PinCloseOnSensorDirB);
          CaptureLPOnLeaveDirB = i_poSrc.CaptureLPOnLeaveDirB;
          GateClosedSensor.CopyFrom(i_poSrc.m_stGateClosedSensor);
          GateOpenedSensor.CopyFrom(i_poSrc.m_stGateOpenedSensor);
          EnableGateClosedOnTimer = i_poSrc.EnableGateClosedOnTimer;
          EnableGateOpenedOnTimer = i_poSrc.EnableGateOpenedOnTimer;
          GateClosedTimerMs = i_poSrc.GateClosedTimerMs;
          GateOpenedTimerMs = i_poSrc.GateOpenedTimerMs;
          DO_GateOpen.CopyFrom(i_poSrc.m_stDO_GateOpen);
          DO_GateClose.CopyFrom(i_poSrc.m_stDO_GateClose);
          EnableGateAutocloseTimer = i_poSrc.EnableGateAutocloseTimer;
          GateAutocloseTimerMs = i_poSrc.GateAutocloseTimerMs;
          StartAutomatically = i_poSrc.StartAutomatically;
          ProtectionSensor.CopyFrom(i_poSrc.ProtectionSensor);
          // Any setting added to the class must also be copied here, or Load will read it from the
          // file and then discard it.
          LicensePlateColdDownTimeInSecs = i_poSrc.LicensePlateColdDownTimeInSecs;
        }	
		#endregion
		#region properties
		public string Name
		{
			get { return m_sName;  }
			set { m_sName = value; }
		}

		public string SensorBoardGUID
		{
			get { return m_sSensorBoardGUID;  }
			set { m_sSensorBoardGUID = value; }
		}

		public int SensorDeviceID
		{
			get { return m_nSensorDeviceID; }
			set { m_nSensorDeviceID = value; }
		}

		public string EntranceCameraGUID
		{
			get { return m_sEntranceCameraGUID;  }
			set { m_sEntranceCameraGUID = value; }
		}

		public string ExitCameraGUID
		{
			get { return m_sExitCameraGUID;  }
			set { m_sExitCameraGUID = value; }
		}

		public bool OpenOnCameraDirA
		{
			get { return m_bAOpenOnCamera; }
			set { m_bAOpenOnCamera = value; }
		}

		public bool OpenOnSMSDirA
		{
			get { return m_bAOpenOnSMS;  }
			set { m_bAOpenOnSMS = value; }
		}

		/// <summary>
		/// Pin properties have public setters so XmlSerializer can fill them; assigning one
		/// replaces the instance, unlike CopyFrom.
		/// </summary>
		public LPPinAssign PinOpenOnSensorDirA
		{
			get { return m_stAOpenOnPhEl;  }
			set { m_stAOpenOnPhEl = value; }
		}

		public LPPinAssign PinCloseOnSensorDirA
		{
			get { return m_stACloseOnPhEl;  }
			set { m_stACloseOnPhEl = value; }
		}

		public bool CaptureLPOnLeaveDirA
		{
			get { return m_bACaptureLeaveDirB;  }
			set { m_bACaptureLeaveDirB = value; }
		}

		public bool OpenOnCameraDirB
		{
			get { return m_bBOpenOnCamera;  }
			set { m_bBOpenOnCamera = value; }
		}

		public bool OpenOnSMSDirB
		{
			get { return m_bBOpenOnSMS;  }
			set { m_bBOpenOnSMS = value; }
		}

		public LPPinAssign PinOpenOnSensorDirB
		{
			get { return m_stBOpenOnPhEl;  }
			set { m_stBOpenOnPhEl = value; }
		}

		public LPPinAssign PinCloseOnSensorDirB
		{
			get { return m_stBCloseOnPhEl;  }
			set { m_stBCloseOnPhEl = value; }
		}

		public bool CaptureLPOnLeaveDirB
		{
			get { return m_bBCaptureLeaveDirA;  }
			set { m_bBCaptureLeaveDirA = value; }
		}

		public LPPinAssign GateClosedSensor
		{
			get { return m_stGateClosedSensor;  }
			set { m_stGateClosedSensor = value; }
		}

		public LPPinAssign GateOpenedSensor
		{
			get { return m_stGateOpenedSensor;  }
			set { m_stGateOpenedSensor = value; }
		}

		public bool EnableGateClosedOnTimer
		{
			get { return m_bGateClosedOnTimer;  }
			set { m_bGateClosedOnTimer = value; }
		}

		public bool EnableGateOpenedOnTimer
		{
			get { return m_bGateOpenedOnTimer;  }
			set { m_bGateOpenedOnTimer = value; }
		}

		public int GateClosedTimerMs
		{
			get { return m_nGateClosedTimerMs;  }
			set { m_nGateClosedTimerMs = value; }
		}

		public int GateOpenedTimerMs
		{
			get { return m_nGateOpenedTimerMs;  }
			set { m_nGateOpenedTimerMs = value; }
		}

		public LPPinAssign DO_GateOpen
		{
			get { return m_stDO_GateOpen;  }
			set { m_stDO_GateOpen = value; }
		}

		public LPPinAssign DO_GateClose
		{
			get { return m_stDO_GateClose;  }
			set { m_stDO_GateClose = value; }
		}
	
		public bool EnableGateAutocloseTimer 
		{
			get { return m_bGateAutocloseTimer; }
			set { m_bGateAutocloseTimer = value; }
		}

		public int GateAutocloseTimerMs
		{
			get { return m_nGateAutocloseTimerMs; }
			set { m_nGateAutocloseTimerMs = value; }
		}

		public LPPinAssign ProtectionSensor
		{
			get { return m_stProtectionSensor;  }
			set { m_stProtectionSensor = value; }
		}

		public bool StartAutomatically
		{
			get { return m_bStartAutomatically;  }
			set { m_bStartAutomatically = value; }
		}
		#endregion
		#region config_file
		/// <summary>
		/// Public field, so XmlSerializer also writes it into the XML, though CopyFrom ignores the
		/// loaded value. Empty means the path is not resolved yet.
		/// </summary>
		public string configFile = "";
		/// <summary>
		/// On the first call the path is built; moduleID "2" gives
		/// %USERPROFILE%\DorraDor\LPPASS2.xml. Later calls reuse that path and ignore moduleID. An
		/// existing file is first copied to a .bak beside it, overwriting any older backup, and
		/// then deleted.
		/// </summary>
		public void Save(string moduleID)
		{
			if(configFile.Length == 0)
				configFile = System.Environment.GetEnvironmentVariable("USERPROFILE")+"\\DorraDor\\LPPASS"+moduleID+".xml";

			XmlSerializer poSer = new XmlSerializer(typeof(LPConfiguration));
			// Creates the folder on first save and does nothing when it already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(configFile));
			if(File.Exists(configFile))
			{
				// If the copy fails the delete is skipped, and File.Create below then truncates
				// the file in place.
				try
				{
					File.Copy(configFile, configFile+".bak", true);
					File.Delete(configFile);
				}
				catch(Exception)
				{
					// Insufficient rights - e.g. standard user on Win Vista/7. No need for backup file.
				}
			}
			// Write errors here are not caught and reach the caller. A file left in place is
			// truncated, and the file is closed also when the write fails.
			FileStream fs = File.Create(configFile);
			try
			{
				poSer.Serialize(fs, this);
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// The path is built as in Save on first use. A missing file or any failure from opening
		/// through deserialization leaves current values untouched, since the data is parsed into a
		/// separate instance before CopyFrom runs.
		/// </summary>
		public void Load(string moduleID)
		{
			if(configFile.Length == 0)
				configFile = System.Environment.GetEnvironmentVariable("USERPROFILE")+"\\DorraDor\\LPPASS"+moduleID+".xml";

			XmlSerializer poSer = new XmlSerializer(typeof(LPConfiguration));
			if(File.Exists(configFile))
			{
				FileStream fs = null;
				try
				{
					fs = File.OpenRead(configFile);
					if(fs != null)
					{
						// With DTD processing prohibited and no resolver, deserializing a file
						// that contains a DTD throws, and the catch below swallows it.
						XmlReaderSettings readerSettings = new XmlReaderSettings();
						readerSettings.DtdProcessing = DtdProcessing.Prohibit;
						readerSettings.XmlResolver = null;
						XmlReader reader = XmlReader.Create(fs, readerSettings);
						LPConfiguration poXMLConfig = (LPConfiguration)poSer.Deserialize(reader);
                        CopyFrom(poXMLConfig);
					}
				}
				catch(Exception)
				{
					// Insufficient rights. What can we do? Do nothing.
				}
				finally
				{
					if(fs != null)
						fs.Close();
				}
			}
		}
		#endregion
        #region LPR
        /// <summary>
        /// Backed by mCarPassAllowedTimeSec; the value is in seconds.
        /// </summary>
        public double LicensePlateColdDownTimeInSecs
        {
          get { return mCarPassAllowedTimeSec; }   
          set { mCarPassAllowedTimeSec = value; }
        }
        #endregion
    }
}
