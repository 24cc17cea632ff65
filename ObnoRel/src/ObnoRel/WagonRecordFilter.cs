/*
 * A serializable query of wagon records by date range and number, one of the filter types
 * RecordBinder admits in data server messages.
 */
using System;

namespace ObnoRel
{
    [Serializable]
    public class WagonRecordFilter : IDWDataRecordFilter
    {
        public WagonRecordFilter()
        {
            // The open date range and an empty number filter nothing.
            this.dateTimeFrom = DateTime.MinValue;
            this.dateTimeTo = DateTime.MaxValue;
            this.Number = "";
            this.addWhere = "";
            // As IDWDataRecordFilter defines, Top 0 returns rows without limit.
            this.Top = 0;
        }

        public DateTime dateTimeFrom { get; set; }
        public DateTime dateTimeTo { get; set; }

        public string Number { get; set; }
        public bool likeNumber { get; set; }

        public string addWhere { get; set; }

        public int Top { get; set; }
    }
}
