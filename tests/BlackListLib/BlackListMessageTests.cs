/*
 * Round-trips a message through SerializeMessage and DeserializeMessage and checks all three
 * fields. It then feeds DeserializeMessage a well-formed BinaryFormatter stream of a
 * System.Version and expects a SerializationException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BlackListLib;
using Xunit;

namespace Tests.BlackListLib
{
    public class BlackListMessageTests
    {
        [Fact]
        public void HitComesBackWholeAndOtherTypesAreRefused()
        {
            var sent = new BlackListMessage { Message = "AB123CD", PlateRecordID = 42, PhotoFileData = new byte[] { 0xFF, 0xD8, 1, 2, 3 } };

            BlackListMessage got = BlackListMessage.DeserializeMessage(BlackListMessage.SerializeMessage(sent));

            Assert.Equal("AB123CD", got.Message);
            Assert.Equal(42, got.PlateRecordID);
            Assert.Equal(sent.PhotoFileData, got.PhotoFileData);

            byte[] other;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new Version(1, 2));
                other = stream.ToArray();
            }
            // The stream itself is valid, so the refusal comes from the type it holds.
            Assert.Throws<SerializationException>(() => BlackListMessage.DeserializeMessage(other));
        }
    }
}
