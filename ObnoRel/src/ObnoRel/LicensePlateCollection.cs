using System;
using System.Collections.Generic;

namespace ObnoRel
{
    /// <summary>
    /// The plate records of a query; totalCount is how many records match, also past the row limit.
    /// </summary>
    [Serializable]
    public class LicensePlateCollection : List<LicensePlate>
    {
        public int totalCount;
    }
}
