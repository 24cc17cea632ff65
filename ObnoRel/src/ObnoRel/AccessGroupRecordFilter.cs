/*
 * Holds search criteria for access groups: name and description values, each paired with a flag,
 * plus an extra where text and a result count, all freely settable.
 */
using System;

namespace ObnoRel
{
    [Serializable]
    public class AccessGroupRecordFilter : IDWDataRecordFilter
    {
        public AccessGroupRecordFilter()
        {
            // addWhere starts empty and Top starts at zero rather than null and the default.
            this.addWhere = "";
            this.Top = 0;
        }

        public string Name { get; set; }
        public bool NameLike { get; set; }

        public string Description { get; set; }
        public bool DescriptionLike { get; set; }

        public string addWhere { get; set; }

        public int Top { get; set; }

    }
}
