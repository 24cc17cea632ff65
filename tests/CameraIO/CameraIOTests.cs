using System;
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
    }
}
