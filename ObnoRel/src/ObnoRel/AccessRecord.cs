/*
 * Carries one access entry as a serializable data holder with no logic beyond getting and setting.
 * It holds an ID, a status, driver, plate, unit, config and info text, a validity window and a
 * group string.
 */
using System;

namespace ObnoRel
{
    [Serializable]
    public class AccessRecord
        : IDWDataRecord
    {
        private Int64 id = 0;
        private int status = 0;
        /// <summary>
        /// The string fields start empty, so a new record returns "" rather than null until a
        /// caller stores null.
        /// </summary>
        private string driver_name = "";
        private string number = "";
        private string unit_id = "";
        private string config = "";
        private string driver_info = "";

        /// <summary>
        /// The validity window defaults to the full DateTime range, from MinValue to MaxValue.
        /// </summary>
        private DateTime validFrom = DateTime.MinValue;
        private DateTime validTo = DateTime.MaxValue;

        public AccessRecord()
        {
            // GroupString is an auto-property, so without this assignment it would start as null,
            // unlike the other strings.
            this.GroupString = "";
        }

        public Int64 ID
        {
            get { return id; }
            set { id = value; }
        }

        public string DriverName
        {
            get { return driver_name; }
            set { driver_name = value; }
        }

        public string LicensePlateNumber
        {
            get { return number; }
            set { number = value; }
        }

        public string UnitID
        {
            get { return unit_id; }
            set { unit_id = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public string Config
        {
            get { return config; }
            set { config = value; }
        }

        public string DriverInfo
        {
            get { return driver_info; }
            set { driver_info = value; }
        }

        public DateTime ValidFrom
        {
            get
            {
                return this.validFrom;
            }

            set
            {
                this.validFrom = value;
            }
        }

        public DateTime ValidTo
        {
            get { return this.validTo; }
            set { this.validTo = value; }
        }

        public string GroupString { get; set; }
    }
}
