/*
 * Checks camera lookup and live capture from start to finish. The test writes a tiny red and blue
 * PNG and a site file that lists camera IDs with image paths and names, then connects and looks
 * cameras up by ID. The frame handler copies the first frame's planes once, guarded by an event,
 * and status changes are collected under a lock that the final check takes too. A camera whose
 * image file is missing must report OpenFailed. The finally block logs out and deletes both files
 * even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MilestoneLib;
using Xunit;

namespace Tests.MilestoneLib
{
    public class MilestoneCameraTests
    {
        [Fact]
        public void LiveCameraHandsOnOneYvuBufferAndReportsItsStatus()
        {
            // Each line of the site file holds "id;image path;name", as written below.
            string siteFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoOS.Site.txt");
            string imageFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            Guid gate = Guid.NewGuid(), broken = Guid.NewGuid();
            try
            {
                // A 4x2 image with a red left half and a blue right half, so each 2x2 chroma block
                // of a 4:2:0 frame covers only one colour.
                using (var image = new Bitmap(4, 2))
                {
                    for (int y = 0; y < 2; y++)
                    {
                        for (int x = 0; x < 4; x++)
                        {
                            image.SetPixel(x, y, x < 2 ? Color.Red : Color.Blue);
                        }
                    }
                    image.Save(imageFile, ImageFormat.Png);
                }
                File.WriteAllLines(siteFile, new[] { gate + ";" + imageFile + ";Gate", broken + ";missing.png;Broken" });

                Assert.True(MilestoneSystem.ConnectSite("localhost", "operator", "secret", MilestoneAuthMethod.Basic));
                // An unknown ID gives null rather than throwing.
                Assert.Null(MilestoneSystem.FindCameraByID(Guid.NewGuid().ToString()));
                MilestoneCamera camera = MilestoneSystem.FindCameraByID(gate.ToString());
                Assert.Equal("Gate", camera.Name);

                var statuses = new List<MilestoneCameraStatus>();
                var framed = new ManualResetEventSlim();
                int[] size = null;
                // Twelve bytes hold 4x2=8 luma samples plus 2 V and 2 U samples, so the handler
                // reads all three planes as one block starting at plane0.
                byte[] yvu = new byte[12];
                camera.MilestoneStatusChanged += (sender, status) => { lock (statuses) statuses.Add(status); };
                camera.MilestoneBitmapReceived += (sender, width, height, stride, plane0, time) =>
                {
                    // Only the first frame is kept, so size and yvu stay fixed while later frames
                    // keep arriving.
                    if (!framed.IsSet)
                    {
                        size = new[] { width, height, stride };
                        Marshal.Copy(plane0, yvu, 0, yvu.Length);
                        framed.Set();
                    }
                };
                // The stand-in's live source delivers 4:2:0 planes only; its Init refuses another format.
                Assert.Throws<NotSupportedException>(() => camera.StartCaptureBitmap(MilestoneBitmapFormat.RGB24));
                camera.StartCaptureBitmap(MilestoneBitmapFormat.Bitmap_YV12);
                // The five-second limit makes the test fail instead of hanging when no frame
                // comes.
                Assert.True(framed.Wait(5000));
                camera.StopCapture();

                var failed = new ManualResetEventSlim();
                MilestoneCamera brokenCamera = MilestoneSystem.FindCameraByID(broken.ToString());
                // The handler is attached before capture starts, so the failure status cannot be
                // missed.
                brokenCamera.MilestoneStatusChanged += (sender, status) => { if (status == MilestoneCameraStatus.OpenFailed) failed.Set(); };
                brokenCamera.StartCaptureBitmap(MilestoneBitmapFormat.Bitmap_YV12);
                Assert.True(failed.Wait(5000));
                brokenCamera.StopCapture();

                // The stride equals the width of 4, meaning one byte per luma sample and no row
                // padding.
                Assert.Equal(new[] { 4, 2, 4 }, size);
                // Y of red, red, blue, blue on both rows; then V (Cr) of the red and the blue half; then U (Cb).
                Assert.Equal(new byte[] { 82, 82, 41, 41, 82, 82, 41, 41, 240, 110, 90, 240 }, yvu);
                lock (statuses)
                {
                    // The working camera reported Open exactly once, with no failure or repeated
                    // status during start and stop.
                    Assert.Equal(new[] { MilestoneCameraStatus.Open }, statuses.ToArray());
                }
            }
            finally
            {
                MilestoneSystem.Logout();
                File.Delete(siteFile);
                File.Delete(imageFile);
            }
        }
    }
}
