/*
 * Writes a 3×2 PNG (top row red, bottom row blue) into a fresh temp folder and drives
 * AxVALMENOVideoCapture through a full cycle: it starts capture on that folder, waits for
 * VideoStarted and a first frame, stops and waits for VideoStopped, then starts on a file that
 * does not exist and waits for VideoError. Each wait is capped at 5 seconds. The event handlers
 * only record what arrived, and the asserts run after the control is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using AxCynoRex;
using CynoRex;
using Xunit;

namespace Tests.AxCynoRex
{
    public class AxVALMENOVideoCaptureTests
    {
        [Fact]
        public void WrapperRaisesWhatTheControlReports()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                using (var image = new Bitmap(3, 2))
                {
                    for (int x = 0; x < 3; x++)
                    {
                        image.SetPixel(x, 0, Color.Red);
                        image.SetPixel(x, 1, Color.Blue);
                    }
                    image.Save(Path.Combine(folder, "frame.png"), ImageFormat.Png);
                }
                var started = new ManualResetEventSlim();
                var stopped = new ManualResetEventSlim();
                var framed = new ManualResetEventSlim();
                var failed = new ManualResetEventSlim();
                _IDTKVideoCaptureEvents_FrameReceivedBufferEvent frame = null;
                byte[] firstRow = new byte[12];
                int errorCode = 0;

                using (var capture = new AxVALMENOVideoCapture())
                {
                    capture.VideoStarted += (sender, e) => started.Set();
                    capture.VideoStopped += (sender, e) => stopped.Set();
                    capture.VideoError += (sender, e) => { errorCode = e.errorCode; failed.Set(); };
                    capture.FrameReceivedBuffer += (sender, e) =>
                    {
                        // Only the first frame is kept, so the frame arguments and the copied row
                        // describe the same frame while the capture goes on delivering.
                        if (!framed.IsSet)
                        {
                            frame = e;
                            Marshal.Copy((IntPtr)e.buffer, firstRow, 0, firstRow.Length);
                            framed.Set();
                        }
                    };

                    // The folder is given rather than the PNG itself, and the test still expects
                    // frames from it.
                    capture.StartCaptureFromFile(folder);
                    Assert.True(started.Wait(5000));
                    Assert.True(framed.Wait(5000));
                    capture.StopCapture();
                    Assert.True(stopped.Wait(5000));

                    // The same control is reused after StopCapture, and a path that does not exist
                    // must raise VideoError.
                    capture.StartCaptureFromFile(Path.Combine(folder, "missing.png"));
                    Assert.True(failed.Wait(5000));
                }

                // A stride of 12 is 3 pixels × 4 bytes at 32 bits per pixel, so each row has no
                // padding.
                Assert.Equal(new[] { 3, 2, 12, 32 }, new[] { frame.width, frame.height, frame.stride, frame.bpp });
                Assert.NotEqual(ImageBufferFormatEnum.valmenoImageBufferYV12, frame.imageFormat);
                // Rows come bottom-up: the first row in the buffer is the image's blue bottom row (B, G, R, A).
                Assert.Equal(new byte[] { 255, 0, 0, 255, 255, 0, 0, 255, 255, 0, 0, 255 }, firstRow);
                Assert.NotEqual(0, errorCode);
            }
            finally
            {
                // The folder is deleted whether or not an assertion failed.
                Directory.Delete(folder, true);
            }
        }
    }
}
