using System;

namespace ObnoRel
{
    /// <summary>
    /// An access record's membership of an access group.
    /// </summary>
    [Serializable]
    public class AccessGroupAccessRecord : IDWDataRecord
    {
        public long ID { get; set; }

        public int AccessID { get; set; }
        public int AccessGroupID { get; set; }
    }
}
