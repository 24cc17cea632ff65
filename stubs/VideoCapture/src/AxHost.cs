// Stand-in (stubs/VideoCapture) for the ActiveX hosting of System.Windows.Forms.AxHost, which Mono
// lacks. Inside namespace AxCynoRex this type is found before System.Windows.Forms.AxHost, so
// 001's wrapper builds on it unchanged. It hosts no ActiveX: its "control" is the managed
// CynoRex.CaptureDevice, attached and joined to the wrapper's event sink as soon as it is made,
// which paints the frames in it.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CynoRex;

namespace AxCynoRex
{
    public class AxHost : Control, ISupportInitialize
    {
        private readonly CaptureDevice device;

        public AxHost(string clsid)
        {
            device = new CaptureDevice(this);
            DoubleBuffered = true;
            AttachInterfaces();
            CreateSink();
        }

        /// <summary>
        /// Kept only; the stand-in has no persisted control state to load.
        /// </summary>
        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        public object GetOcx()
        {
            return device;
        }

        protected virtual void AttachInterfaces()
        {
        }

        protected virtual void CreateSink()
        {
        }

        protected virtual void DetachSink()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            device.Paint(e.Graphics, ClientRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachSink();
                device.StopCapture();
            }
            base.Dispose(disposing);
        }

        [AttributeUsage(AttributeTargets.Class)]
        public sealed class ClsidAttribute : Attribute
        {
            public ClsidAttribute(string clsid)
            {
                Value = clsid;
            }

            public string Value { get; }
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
                : base("The capture control is not attached (" + kind + " " + name + ").")
            {
            }
        }

        /// <summary>
        /// Joins an event sink to the capture device until Disconnect.
        /// </summary>
        public class ConnectionPointCookie
        {
            private readonly CaptureDevice source;
            private readonly _IDTKVideoCaptureEvents sink;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                this.source = (CaptureDevice)source;
                this.sink = (_IDTKVideoCaptureEvents)sink;
                this.source.Advise(this.sink);
            }

            public void Disconnect()
            {
                source.Unadvise(sink);
            }
        }
    }
}
