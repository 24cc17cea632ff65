/*
 * Holds a blacklist alert with its plate record ID and photo bytes, and turns it into a byte array
 * and back with BinaryFormatter; reading goes through a binder that accepts only the
 * BlackListMessage type name and throws for any other type named in the stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace BlackListLib
{
    [Serializable]
    public class BlackListMessage
    {
        public string Message { get; set; }
        public long PlateRecordID { get; set; }

        /// <summary>
        /// Serialized Photo
        /// </summary>
        public byte[] PhotoFileData { get; set; }

        #region Serialization

        public static byte[] SerializeMessage(BlackListMessage msg)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, msg);
                // ToArray copies the written bytes, so the returned array stays valid after the
                // stream is disposed.
                return stream.ToArray();
            }
        }

        public static BlackListMessage DeserializeMessage(byte[] bytes)
        {
            BlackListMessage result = null;

            var formatter = new BinaryFormatter();
            // The binder compares only the full type name and ignores the assembly name.
            formatter.Binder = new MessageOnlyBinder();

            using (var stream = new MemoryStream(bytes))
            {
                result = (BlackListMessage)formatter.Deserialize(stream);
            }

            return result;
        }

        private sealed class MessageOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(BlackListMessage).FullName)
                {
                    return typeof(BlackListMessage);
                }

                // Any other name, including a type derived from BlackListMessage, ends
                // deserialization with this exception.
                throw new SerializationException("Unexpected type in message: " + typeName);
            }
        }

        #endregion
    }
}
