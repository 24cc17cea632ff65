using System;
using System.IO;
using System.Net;
using System.Text;
using global::CameraIO;
using Xunit;

namespace Tests.CameraIO
{
    public class CameraIOTests
    {
        /// <summary>
        /// Setting a configured pin calls its URL for that state, with the user and password of the
        /// URL as credentials; a pin not configured calls nothing.
        /// </summary>
        [Fact]
        public void SetPinCallsThePinsUrlWithTheCredentialsInIt()
        {
            string heard = null;
            // The challenge is answered by the camera's own server: Mono's HttpListener, answering
            // it for Basic, loses the context of a retry that comes back before it listens again.
            using (CameraServer camera = new CameraServer(IPAddress.Loopback, 0, (path, authorization) =>
            {
                if (authorization == null)
                {
                    return null;
                }
                heard = authorization + " " + path;
                return new byte[0];
            }))
            {
                global::CameraIO.CameraIO io = new global::CameraIO.CameraIO();
                PinInfo pin = new PinInfo();
                pin.PinNum = 3;
                pin.URLSetActive = "http://gate:opens@127.0.0.1:" + camera.Port + "/io?out3=1";
                pin.URLSetInactive = "http://gate:opens@127.0.0.1:" + camera.Port + "/io?out3=0";
                io.pins.Add(pin);

                Assert.False(io.SetPin(0, 2, true));
                Assert.True(io.SetPin(0, 3, true));
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("gate:opens")) + " /io?out3=1", heard);
            }
        }

        /// <summary>
        /// The pins saved on a profile that has no DorraDor folder yet are read by the next plug-in.
        /// </summary>
        [Fact]
        public void SavedPinsAreReadBackOnAProfileWithoutItsFolder()
        {
            string oldProfile = Environment.GetEnvironmentVariable("USERPROFILE");
            string profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(profile);
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
            try
            {
                global::CameraIO.CameraIO io = new global::CameraIO.CameraIO();
                io.pins.Add(new PinInfo { PinNum = 2, URLSetActive = "http://camera/io?out2=1", URLSetInactive = "http://camera/io?out2=0" });
                io.SaveConfig();

                global::CameraIO.CameraIO next = new global::CameraIO.CameraIO();
                Assert.True(next.Init());
                PinInfo pin = Assert.Single(next.pins);
                Assert.Equal(2, pin.PinNum);
                Assert.Equal("http://camera/io?out2=0", pin.URLSetInactive);
            }
            finally
            {
                Environment.SetEnvironmentVariable("USERPROFILE", oldProfile);
                Directory.Delete(profile, true);
            }
        }
    }
}
