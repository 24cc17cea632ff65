using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObnoRel
{
    /// <summary>
    /// Binds the types the data server's messages carry, records, filters and the lists of the
    /// replies, for both the data server and DataServerClient; any other type in a message aborts
    /// reading it.
    /// </summary>
    public sealed class RecordBinder : SerializationBinder
    {
        private static readonly Type[] recordTypes = {
            typeof(LicensePlate), typeof(LicensePlateCollection), typeof(AccessRecord), typeof(List<AccessRecord>),
            typeof(IDWDataRecord), typeof(List<IDWDataRecord>), typeof(WagonRecord), typeof(WagonPhotoRecord),
            typeof(AccessGroupRecord), typeof(AccessGroupAccessRecord), typeof(WagonRecordFilter),
            typeof(WagonPhotoRecordFilter), typeof(AccessGroupRecordFilter), typeof(AccessGroupAccessRecordFilter) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in recordTypes)
            {
                // A list keeps its items in an array of the item type.
                if (typeName == type.FullName)
                    return type;
                if (typeName == type.FullName + "[]")
                    return type.MakeArrayType();
            }
            throw new SerializationException("Unexpected type in message: " + typeName);
        }
    }
}
