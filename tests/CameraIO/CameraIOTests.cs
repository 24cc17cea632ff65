using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener camera = new HttpListener();
            camera.Prefixes.Add("http://127.0.0.1:" + port + "/");
            camera.AuthenticationSchemes = AuthenticationSchemes.Basic;
            camera.Start();
            try
            {
                string heard = null;
                Thread serve = new Thread(() =>
                {
                    HttpListenerContext context = camera.GetContext();
                    HttpListenerBasicIdentity identity = (HttpListenerBasicIdentity)context.User.Identity;
                    heard = identity.Name + ":" + identity.Password + " " + context.Request.Url.PathAndQuery;
                    context.Response.Close();
                });
                serve.Start();
                global::CameraIO.CameraIO io = new global::CameraIO.CameraIO();
                PinInfo pin = new PinInfo();
                pin.PinNum = 3;
                pin.URLSetActive = "http://gate:opens@127.0.0.1:" + port + "/io?out3=1";
                pin.URLSetInactive = "http://gate:opens@127.0.0.1:" + port + "/io?out3=0";
                io.pins.Add(pin);

                Assert.False(io.SetPin(0, 2, true));
                Assert.True(io.SetPin(0, 3, true));
                Assert.True(serve.Join(5000));
                Assert.Equal("gate:opens /io?out3=1", heard);
            }
            finally
            {
                camera.Close();
            }
        }
    }
}
