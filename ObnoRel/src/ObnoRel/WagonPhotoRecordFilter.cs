/*
 * A serializable query of wagon photos by wagon id, which RecordBinder admits in data server
 * messages; Top 0 sets no row limit.
 */
using System;

namespace ObnoRel
{
    [Serializable]
    public class WagonPhotoRecordFilter : IDWDataRecordFilter
    {
        public WagonPhotoRecordFilter()
        {
            // wagonID 0 filters nothing.
            this.addWhere = "";
            this.Top = 0;
        }

        public int wagonID { get; set; }

        public string addWhere { get; set; }

        public int Top { get; set; }
    }
}
