using System;

namespace ObnoRel
{
    /// <summary>
    /// A named group of access records.
    /// </summary>
    [Serializable]
    public class AccessGroupRecord : IDWDataRecord
    {
        public long ID { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
    }
}
