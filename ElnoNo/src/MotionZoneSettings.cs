/*
 * Stores one motion zone as a rectangle plus sensitivity, delay and type settings, with an enabled
 * flag tied to the rectangle's size.
 */
using System;
using DWLPRSrv;
using System.Xml.Serialization;
using System.Drawing;
using System.Reflection;

namespace ElnoNo
{
    [Obfuscation(Feature = "renaming", Exclude = true)]
    [Serializable]
    public class MotionZoneSettings
    {
        private Rectangle rectangle;
        private int sensitivity;
        private int delay;
        private string type;
        private bool enabled;
       

        /// <summary>
        /// A new zone has sensitivity 50, delay 1000, an empty type and a zero-sized rectangle, so
        /// it starts out disabled.
        /// </summary>
        public MotionZoneSettings()
        {
            this.sensitivity = 50;
            this.delay = 1000;
            this.type = "";
            this.rectangle = new Rectangle(0, 0, 0, 0);
        }

        public Rectangle Rectangle
        {
            get { return this.rectangle; }
            set { this.rectangle = value; }
        }

        public int Delay
        {
            get { return this.delay; }
            set { this.delay = value; }
        }

        public String Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public int Sensitivity
        {
            get { return this.sensitivity; }
            set { this.sensitivity = value; }
        }

        /// <summary>
        /// Reading sets the flag to true whenever the rectangle has positive width and height, and
        /// the getter never resets it; emptying the rectangle later through the Rectangle setter
        /// leaves the zone reported as enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (this.rectangle.Width > 0 && this.rectangle.Height > 0)
                {
                    this.enabled = true;
                }
                return this.enabled;
            }
        }

        /// <summary>
        /// Disabling also clears the rectangle, so the getter cannot turn the flag back on;
        /// enabling leaves the rectangle as it is.
        /// </summary>
        internal void SetEnabled(bool enabled)
        {
            this.enabled = enabled;
            if (!this.enabled)
            {
                this.Rectangle = new Rectangle(0, 0, 0, 0);
            }
        }
    }
}
