using System;

namespace ObnoRel
{
    /// <summary>
    /// A query of the access list, sent as XML. Empty strings, zero status and group, and the open
    /// validity range filter nothing.
    /// </summary>
    public class AccessRecordFilter
    {
        public AccessRecordFilter()
        {
            Number = "";
            DriverName = "";
            DriverInfo = "";
            UnitID = "";
            ValidFrom = DateTime.MinValue;
            ValidTo = DateTime.MaxValue;
        }

        public string Number { get; set; }
        public bool NumberLike { get; set; }

        public string DriverName { get; set; }
        public bool DriverNameLike { get; set; }

        public string DriverInfo { get; set; }
        public bool DriverInfoLike { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Records of this unit and records of no unit.
        /// </summary>
        public string UnitID { get; set; }

        public bool ReturnCurrentlyValidRecords { get; set; }

        /// <summary>
        /// Records whose validity starts or ends in this range.
        /// </summary>
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }

        public int GroupID { get; set; }

        /// <summary>
        /// Fill each record's GroupString with the names of its groups.
        /// </summary>
        public bool GetGroupString { get; set; }
    }
}
