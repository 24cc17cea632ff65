using System;

namespace ObnoRel
{
    /// <summary>
    /// A query of the plate journal. Empty strings, zero ids and the open date range filter nothing.
    /// </summary>
    public class LicensePlateFilter
    {
        public LicensePlateFilter()
        {
            PlateNumber = "";
            CountryCode = "";
            DateFrom = DateTime.MinValue;
            DateTo = DateTime.MaxValue;
        }

        /// <summary>
        /// A '%' in it matches any characters.
        /// </summary>
        public string PlateNumber { get; set; }
        public string CountryCode { get; set; }
        public int CameraID { get; set; }
        public int ServerID { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public bool ShowDeleted { get; set; }

        /// <summary>
        /// The fields tab-separated in the order the data server reads them: number, country,
        /// camera, server, date from, date to, record id (left empty), "N" to hide deleted records.
        /// Dates are written in the sortable form, which parses in any culture.
        /// </summary>
        public string GetFilterString()
        {
            return string.Join("\t", new string[] {
                PlateNumber, CountryCode, CameraID.ToString(), ServerID.ToString(),
                DateFrom.ToString("s"), DateTo.ToString("s"), "", ShowDeleted ? "Y" : "N" });
        }
    }
}
