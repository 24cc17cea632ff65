/*
 * A serializable query of access-group memberships by access id and group id, one of the filter
 * types RecordBinder lets through in data server messages.
 */
using System;

namespace ObnoRel
{
    [Serializable]
    public class AccessGroupAccessRecordFilter : IDWDataRecordFilter
    {
        public AccessGroupAccessRecordFilter()
        {
            // An id of 0 filters nothing.
            this.addWhere = "";
            this.Top = 0;
        }

        public int AccessID { get; set; }
        public int AccessGroupID { get; set; }

        public string addWhere { get; set; }

        public int Top { get; set; }
    }
}
